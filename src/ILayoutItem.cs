/*
 * Marks an item that exposes read-write LayoutItemData.
 */
using UnityEngine;

public interface ILayoutItem
{
	LayoutItemData Data{get;set;}
}
