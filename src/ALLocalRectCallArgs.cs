/*
 * Wraps a callback that receives a Rect, used by ALLayout.getLocalRect to return a frame.
 */
using System;
using UnityEngine;

public class ALLocalRectCallArgs
{
	public Action<Rect> returnRect;

	public ALLocalRectCallArgs (Action<Rect> returnMethod)
	{
		returnRect = returnMethod;
	}
}
