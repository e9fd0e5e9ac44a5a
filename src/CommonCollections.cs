using System.Collections.Generic;

public static class CommonCollections
{
	/// <summary>
	/// Length of the array, 0 for null.
	/// </summary>
	public static int getLength<T>(this T[] array)
	{
		if(array==null)
			return 0;
		return array.Length;
	}

	/// <summary>
	/// Moves the last element into the hole, so the order is not kept.
	/// </summary>
	public static void FastRemoveAt<T>(List<T> list, int index)
	{
		int last = list.Count - 1;
		list[index] = list[last];
		list.RemoveAt(last);
	}
}
