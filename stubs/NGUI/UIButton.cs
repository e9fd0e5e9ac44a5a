// Stand-in for the NGUI UI library: UIButton.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public new bool isEnabled = true;

	// A tap on the button (EngineHost.Click): runs onClick when the button is enabled and shown.
	internal void click()
	{
		if (isEnabled && enabled && gameObject.activeInHierarchy)
			EventDelegate.Execute(onClick);
	}
}
