// Stand-in for the NGUI UI library: UIWidget.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	// An edge follows its target's rect: the point `relative` of the way across it, plus `absolute` units.
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public Color color = Color.white;
	/// <summary>
	/// Plain fields with no lower limit here. NGUI's width and height properties clamp to the
	/// widget's minimum size, so crossed anchors give a zero or negative size only in this stub.
	/// </summary>
	public int width = 100;
	public int height = 100;
	int anchoredFrame = -1;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public Transform cachedTransform { get { return transform; } }
	public UIPanel panel { get { return GetComponentInParent<UIPanel>(); } }

	void Update()
	{
		updateAnchors();
	}

	// Places the widget (centred on its transform) between its anchored edges, in its parent's space.
	void updateAnchors()
	{
		if (anchoredFrame == Time.frameCount)
			return;
		anchoredFrame = Time.frameCount;
		Vector3 pos = cachedTransform.localPosition;
		float left = pos.x - width * 0.5f, right = pos.x + width * 0.5f;
		float bottom = pos.y - height * 0.5f, top = pos.y + height * 0.5f;
		if (leftAnchor.target) left = edge(leftAnchor, true);
		if (rightAnchor.target) right = edge(rightAnchor, true);
		if (bottomAnchor.target) bottom = edge(bottomAnchor, false);
		if (topAnchor.target) top = edge(topAnchor, false);
		width = Mathf.RoundToInt(right - left);
		height = Mathf.RoundToInt(top - bottom);
		cachedTransform.localPosition = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, pos.z);
	}

	float edge(AnchorPoint a, bool horizontal)
	{
		Vector2 min = Vector2.zero, max = Vector2.zero;
		UIWidget w = a.target.GetComponent<UIWidget>();
		UIPanel p = a.target.GetComponent<UIPanel>();
		if (w)
		{
			w.updateAnchors();
			max = new Vector2(w.width * 0.5f, w.height * 0.5f);
			min = -max;
		}
		else if (p)
		{
			Vector2 centre = p.clipOffset, half = p.GetViewSize() * 0.5f;
			min = centre - half;
			max = centre + half;
		}
		Vector3 lo = a.target.TransformPoint(min), hi = a.target.TransformPoint(max);
		Transform parent = cachedTransform.parent;
		if (parent)
		{
			lo = parent.InverseTransformPoint(lo);
			hi = parent.InverseTransformPoint(hi);
		}
		return horizontal ? lo.x + (hi.x - lo.x) * a.relative + a.absolute : lo.y + (hi.y - lo.y) * a.relative + a.absolute;
	}
}
