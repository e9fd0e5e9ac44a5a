// Stand-in for the NGUI UI library: UIScrollView.
using UnityEngine;

// Sits on the object of the panel whose children it scrolls: a drag moves the panel and scrolls its clip area the
// other way, so the view stays on screen and the content moves under it.
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onStoppedMoving;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Undoes all scrolling: the content is back where it was before any drag.
	public void ResetPosition()
	{
		move(panel.clipOffset);
	}

	// A drag by delta, then the release: the view springs back inside the content and onStoppedMoving follows.
	internal void dragBy(Vector2 delta)
	{
		move(delta);
		restrictWithinBounds();
		if (onStoppedMoving != null)
			onStoppedMoving();
	}

	void move(Vector2 delta)
	{
		UIPanel p = panel;
		p.cachedTransform.localPosition += new Vector3(delta.x, delta.y, 0f);
		p.clipOffset -= delta;
	}

	// Springs back so that the view stays inside the content (or the content inside the view when it is smaller).
	void restrictWithinBounds()
	{
		UIPanel p = panel;
		Transform tr = p.cachedTransform;
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (w.cachedTransform == tr)
				continue;
			Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
			Vector3 a = tr.InverseTransformPoint(w.cachedTransform.TransformPoint(-half));
			Vector3 b = tr.InverseTransformPoint(w.cachedTransform.TransformPoint(half));
			if (!any)
			{
				min = max = a;
				any = true;
			}
			min = Vector3.Min(min, Vector3.Min(a, b));
			max = Vector3.Max(max, Vector3.Max(a, b));
		}
		if (!any)
			return;
		Vector2 viewMin = p.clipOffset - p.GetViewSize() * 0.5f, viewMax = p.clipOffset + p.GetViewSize() * 0.5f;
		move(new Vector2(fit(viewMin.x, viewMax.x, min.x, max.x), fit(viewMin.y, viewMax.y, min.y, max.y)));
	}

	static float fit(float viewMin, float viewMax, float min, float max)
	{
		if (max - min >= viewMax - viewMin)
		{
			if (viewMin < min) return viewMin - min;
			if (viewMax > max) return viewMax - max;
		}
		else
		{
			if (min < viewMin) return viewMin - min;
			if (max > viewMax) return viewMax - max;
		}
		return 0f;
	}
}
