// Stand-in for the NGUI UI library: EventDelegate.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	/// <summary>
	/// Unlike NGUI's, this keeps no one-shot delegates to remove after running.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].callback != null)
				list[i].callback();
	}
}
