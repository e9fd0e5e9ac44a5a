// Stand-in for the NGUI UI library: UIGrid.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow)
			return;
		repositionNow = false;
		// Active children in a row, one cell apart, in child order.
		Transform tr = transform;
		int n = 0;
		for (int i = 0; i < tr.childCount; i++)
		{
			Transform c = tr.GetChild(i);
			if (!c.gameObject.activeSelf)
				continue;
			c.localPosition = new Vector3(n * cellWidth, 0f, c.localPosition.z);
			n++;
		}
	}
}
