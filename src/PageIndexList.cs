/*
 * Shows one dot per page in a grid and marks the open page by enabling the first child of its dot.
 * setCount rebuilds the dots from a hidden template only when the count changes, and it always
 * selects page 0. pageOpened needs the dots from setCount, and an index outside 0 to count-1
 * throws.
 */
using UnityEngine;

public class PageIndexList : MonoBehaviour 
{

	public UIWidget widget;
	public UIWidget itemRes;
	private UIWidget[] items;
	public UIGrid grid;

	private int prevIndex;

	void Start()
	{
		itemRes.gameObject.SetActive(false);
	}

	public void pageOpened(int index)
	{
		items[prevIndex].cachedTransform.GetChild(0).gameObject.SetActive(false);
		prevIndex=index;
		items[prevIndex].cachedTransform.GetChild(0).gameObject.SetActive(true);
	}

	public void setCount(int count)
	{
		if(items!=null)
		{
			// The same count reuses the existing dots and only resets the selection to page 0.
			if(items.Length==count)
			{
				this.pageOpened(0);
				return;
			}
			else
				for (int i = 0; i < items.Length; i++) {
					UIWidget orig=items[i];
					this.DestroyObj(orig.gameObject);
				}
		}
		Transform parent=this.grid.transform;
		items=new UIWidget[count];
		for (int i = 0; i < items.Length; i++) {
			UIWidget w=(UIWidget)Instantiate(itemRes);
			w.cachedTransform.parent=parent;
			w.cachedTransform.localScale=new Vector3(1,1,1);
			// Each new dot starts unmarked, and pageOpened below marks page 0.
			w.cachedTransform.GetChild(0).gameObject.SetActive(false);
			w.gameObject.SetActive(true);
			items[i]=w;
		}
		grid.repositionNow=true;
		prevIndex=0;
		pageOpened(0);
	}
}
