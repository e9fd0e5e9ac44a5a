/*
 * Lists map locations in a scrolling table. opening hides the menu, fades it and the top bar in
 * after 0.3 s, and requests the locations. It destroys cells from an earlier opening and clones a
 * hidden template cell for each location, then repositions the table. closing fades the bars out
 * and deactivates after 0.3 s, and Escape triggers the back button.
 */
using UnityEngine;

public class MapsMenu : BaseMenuManager 
{
	public MenuBar topBar;
	public UIScrollView scrollView;
	public UITable table;
	public MapsViewCell cellRes;
	private MapsViewCell[] cells;

	public UIButton backButton;

	void Start()
	{
		// The template stays hidden, and only its clones under the table are shown.
		cellRes.gameObject.SetActive(false);
	}

	public override void closing (BaseMenuManager.OpenCloseArgs args)
	{
		base.closing(args);
		setBarsState(false);
		WaitSec ws=new WaitSec(0.3f);
		ws.onFinish+=delegate (object s, ActionEventArgs a) {
			this.gameObject.SetActive(false);
		};ws.fire();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			EventDelegate.Execute(backButton.onClick);
	}

	public override void opening (BaseMenuManager.OpenCloseArgs args)
	{
		base.opening(args);

		WaitSec ws=new WaitSec(0.3f);
		widget.alpha=0;
		this.scrollView.panel.alpha=0;
		ws.onFinish+=delegate (object s, ActionEventArgs a) {
			this.widget.alpha=1;
			this.setBarsState(true);
		};ws.fire();
		MapLocationData.requestLocations(delegate (MapLocation[] locatios) {
			//if prev cells created, destory them
			if(cells!=null)
			for (int i = 0; i < cells.Length; i++) {
				MapsViewCell n=cells[i];
				// The Unity bool check skips cells that have already been destroyed.
				if(n)
					this.DestroyObj(n.gameObject);
			}
			if(locatios!=null)
			{
				cells=new MapsViewCell[locatios.Length];
				for (int i = 0; i < locatios.Length; i++) {
					var ml=locatios[i];
					var cell=instantiateCell();
					cell.model=ml;
				
					cells[i]=cell;
				}
				// Reposition runs once, after all cells are parented, so the table lays them out
				// in one pass.
				this.table.Reposition();
			}
		});
	}

	private MapsViewCell instantiateCell()
	{
		MapsViewCell res=Instantiate(cellRes) as MapsViewCell;
		res.gameObject.SetActive(true);
		res.widget.cachedTransform.parent=this.table.transform;
		// Setting the parent keeps world scale, so local scale is reset to keep the template's
		// scale out of the table's space.
		res.widget.cachedTransform.localScale=new Vector3(1,1,1);
		return res;
	}
	
	private void setBarsState (bool open)
	{
		this.topBar.changeOpenState(open);
		ActionEventAdapter ac=new ActionEventAdapter(0.3f,delegate(object s, float dt, float prog, object poc) {
			if(!open)
				prog=1-prog;
			this.scrollView.panel.alpha=prog;
		});ac.fire();
	}

}
