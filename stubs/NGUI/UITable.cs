// Stand-in for the NGUI UI library: UITable.
using UnityEngine;

public class UITable : MonoBehaviour
{
	// Active children in a column going down from the table's origin, each as tall as its widget.
	public void Reposition()
	{
		Transform tr = transform;
		float y = 0f;
		for (int i = 0; i < tr.childCount; i++)
		{
			Transform c = tr.GetChild(i);
			if (!c.gameObject.activeSelf)
				continue;
			UIWidget w = c.GetComponent<UIWidget>();
			float h = w ? w.height : 0f;
			c.localPosition = new Vector3(0f, y - h * 0.5f, c.localPosition.z);
			y -= h;
		}
	}
}
