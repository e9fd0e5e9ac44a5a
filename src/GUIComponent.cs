/*
 * Base component that maps a mouse position into the parent layer's space, subtracts this
 * transform's local position, and reports whether the result falls inside bounds.
 */
using System;
using UnityEngine;

public class GUIComponent : MonoBehaviour {
    public Layer parent;
    public Rect bounds;
    protected bool mouseOffset(out Vector2 mouseOffset, Vector3 mousePosition)
    {
        var pos = parent.convertMousePos(mousePosition);
        var lp = transform.localPosition;
        pos -= new Vector2(lp.x, lp.y);
        mouseOffset = pos;
        return bounds.Contains(pos);
    }
}
