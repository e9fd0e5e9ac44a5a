/*
 * Which axes a scale applies to: horizontal, vertical or both.
 */
using UnityEngine;

public enum ScaleAnchor
{
    Horizontal,
    Vertical,
    Both
}
