/*
 * Bundles a scale, a frame rectangle, an integer level and a parent ALLayout into one value.
 */
using UnityEngine;

public struct ALLayoutArgs
{
	public float scale;
	public Rect frame;
	public int level;
	public ALLayout parent;
}
