// Stand-in for the NGUI UI library: UIPanel (it clips nothing; its clip area is the screen's size).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	// How far the clip area has been scrolled over the content (a scroll view keeps it on screen while the panel moves).
	public Vector2 clipOffset;

	public Transform cachedTransform { get { return transform; } }
	public float width { get { return GetViewSize().x; } }

	// The clip area is the screen's size, centred on the panel until scrolled.
	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}

}
