/*
 * Animates the main menu background and runs its show and hide. Update pans the background's UV
 * rectangle, following smoothed gravity when a gyroscope exists and drifting slowly otherwise.
 * opening waits 0.3 s, then slides the bars in and fades the background in. closing slides the
 * bars out and fades at once, then deactivates after 0.3 s. Start also begins the map location
 * download.
 */
using UnityEngine;

public class MainMenuManager : BaseMenuManager 
{
	public UITexture background;
	private int frame;
	public MenuBar bottomBar;
	public MenuBar topBar;

	private Vector3 gyro;
	private Vector2 duv;

	void OnEnable()
	{
		// Seeding with the current reading avoids a jump from a stale value when the menu is
		// re-enabled.
		gyro=currentGyro;
		Input.gyro.enabled=true;
	}
	void OnDisable()
	{
		Input.gyro.enabled=false;
	}

	Vector3 currentGyro
	{
		get{
			return Input.gyro.gravity;
		}
	}

	void Start()
	{
		MapLocationData.downloadLocations();
	}

	void Update()
	{
		Vector3 cg=currentGyro;
		// Moves 30% of the way toward the new reading each frame. Heading from 0 toward 1, it
		// reads 0.3, 0.51, then 0.657.
		gyro+=(cg-gyro)*0.3f;
		Rect uvr=background.uvRect;
		if(SystemInfo.supportsGyroscope)
		{
			uvr.position=duv+(Vector2)gyro*0.2f;
		}
		else
		{
			// duv keeps its accumulated drift, and on gyroscope devices the gravity offset is
			// added on top of it.
			duv+=new Vector2(-0.015f,-0.02f)*Time.deltaTime;
			uvr.position=duv;
		}
		background.uvRect=uvr;
	}

	public override void opening (BaseMenuManager.OpenCloseArgs args)
	{
		base.opening(args);
		WaitSec ws=new WaitSec(0.3f);
		ws.onFinish+=delegate (object s, ActionEventArgs a) {
			openDirect();
		};ws.fire();
	}

	private void openDirect()
	{
		this.bottomBar.changeOpenState(true);
		this.topBar.changeOpenState(true);

		ActionEventAdapter ac=new ActionEventAdapter(0.3f,delegate(object s, float dt, float p, object pk) {
			background.alpha=p;
		});ac.fire();
	}
	
	public override void closing (BaseMenuManager.OpenCloseArgs args)
	{
		base.closing(args);
		this.bottomBar.changeOpenState(false);
		this.topBar.changeOpenState(false);

		WaitSec ws=new WaitSec(0.3f);
		closeDirect();
		ws.onFinish+=delegate (object s, ActionEventArgs a) {
			gameObject.SetActive(false);
		};ws.fire();
	}

	void closeDirect()
	{
		ActionEventAdapter ac=new ActionEventAdapter(0.3f,delegate(object s, float dt, float p, object pk) {
			background.alpha=1-p;
		});ac.fire();
	}
}
