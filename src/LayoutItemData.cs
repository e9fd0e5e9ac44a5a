using UnityEngine;

/// <summary>
/// Position and size of a layout item.
/// </summary>
public struct LayoutItemData
{
	public LayoutItemData(Vector3 position, Vector2 size)
	{
		Position = position;
		Size = size;
	}

	public Vector3 Position{get;set;}
	public Vector2 Size{get;set;}
}
