// Stand-in for the NGUI UI library: UIPanel.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	// Clip area: x, y its centre, z, w its size; a zero size means no clipping (the view is the screen).
	public Vector4 baseClipRegion;
	// How far the clip area has been scrolled over the content (a scroll view keeps it on screen while the panel moves).
	public Vector2 clipOffset;

	public Transform cachedTransform { get { return transform; } }
	public float width { get { return GetViewSize().x; } }

	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
			return new Vector2(baseClipRegion.z, baseClipRegion.w);
		return new Vector2(Screen.width, Screen.height);
	}

	internal Vector2 viewCentre { get { return new Vector2(baseClipRegion.x, baseClipRegion.y) + clipOffset; } }
}
