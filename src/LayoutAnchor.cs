/*
 * Anchor edges are bit flags, so up, down, left and right can be combined.
 */
using UnityEngine;


public enum LayoutAnchor
{
	Up = 1 << 0,
	Down = 1 << 1,
	Left = 1 << 2,
	Right = 1 << 3,
}
