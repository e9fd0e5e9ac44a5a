/*
 * Switches the app between full-screen menus, with one current menu at a time. openMenu either
 * switches at once through openMenuDirect or, when the outgoing menu closes laggily or the
 * incoming one opens laggily, warns both menus and parks the request in waitingLaggyOperation.
 * Update later performs the parked request once frame time is short enough or half a second has
 * passed. openMenuDirect calls opening on the new menu and closing on the old one, then runs the
 * chosen animation. Start hides the child widgets, shows the tutorial on first run and allows
 * landscape autorotation after two seconds.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour 
{
	public enum MenuOpenMethod
	{
		push,pop
	}

	public enum MenuAnimation
	{
		None , Custom , SlideToLeft
	}

	/// <summary>
	/// Holds one pending menu switch. hasMenu marks whether the other fields are valid, and only
	/// one switch can wait at a time.
	/// </summary>
	private struct openMenuArgs
	{
		public bool hasMenu;
		public float requestTime;
		public BaseMenuManager nextMenu;
		public MenuAnimation anim;
		public MenuOpenMethod method;
	}

	public const string TUTORIAL_SHOWED = "GUI_TUT_SHOWED";

	public UIRoot root;
	public MainMenuManager mainMenu;
	public CameraMenuManager cameraMenu;
	private BaseMenuManager currentMenu;
	private ActionEventAdapter currentAnim;
	public TutorialPopup tutorialPopup;

	private openMenuArgs waitingLaggyOperation;

	private Transform tr;
	void Awake()
	{
		Application.targetFrameRate=60;
		tr=transform;
		clearwaitingLaggyOperation();
		// currentMenu must be non-null before any openMenu call, because openMenu reads its
		// LaggyClose.
		currentMenu=mainMenu;
		cameraMenu.manager=this;
	}


	void Start()
	{
		//make all childs disable
		for (int i = 0; i < tr.childCount; i++) {
			Transform ct=tr.GetChild(i);
			if(ct.GetComponent<UIWidget>())
				ct.gameObject.SetActive(false);
		}
		mainMenu.gameObject.SetActive(true);

		// The flag is written before the popup opens, so the tutorial shows at most once even if
		// the app quits during the 0.6 s wait.
		if(PlayerPrefs.GetInt(TUTORIAL_SHOWED,0)==0)
		{
			PlayerPrefs.SetInt(TUTORIAL_SHOWED,1);
			WaitSec ws=new WaitSec(0.6f);
			ws.onFinish+=ws_onFinish;
			ws.fire();
		}



		WaitSec oriantationDelay=new WaitSec(2);
		oriantationDelay.onFinish+=oriantationDelay_onFinish;
		oriantationDelay.fire();

		if(Application.isEditor)
		{
			gameObject.AddComponent<ScreenShotManager>();
		}
	}

	void oriantationDelay_onFinish (object sender, ActionEventArgs e)
	{
		Screen.autorotateToLandscapeLeft=true;
		Screen.autorotateToLandscapeRight=true;
	}

	void ws_onFinish (object sender, ActionEventArgs e)
	{
		openTutorial();
	}

	private void openMenuDirect(BaseMenuManager menu,MenuOpenMethod method,MenuAnimation animation=MenuAnimation.Custom)
	{
		// The incoming menu is activated before opening so it can animate. The outgoing menu's
		// closing then gets the same args.
		menu.gameObject.SetActive(true);
		BaseMenuManager cm=currentMenu;
		BaseMenuManager.OpenCloseArgs args=new BaseMenuManager.OpenCloseArgs();
		args.anim=animation;
		args.method=method;
		menu.opening(args);
		cm.closing(args);

		switch (animation) {
		case MenuAnimation.None:
			currentMenu.gameObject.SetActive(false);
			menu.widget.alpha=1;
			menu.setXPos(0);
			break;
		// Custom adds nothing here, leaving any motion to the menus' own opening and closing
		// overrides.
		case MenuAnimation.Custom:
			break;
		case MenuAnimation.SlideToLeft:
			// A running slide is stopped so two slides never drive menus at the same time.
			if(currentAnim!=null)
				currentAnim.stop();
			menu.widget.alpha=0;
			UIPanel pan=cm.widget.panel;
			float width=pan.GetViewSize().x;

			BaseMenuManager m1=cm;
			BaseMenuManager m2=menu;
			// For pop the roles swap and progress is reversed below. The incoming menu then
			// returns from x -0.5 while fading in, and the old one slides right to x 1. On push
			// with eased progress 0.5, the old menu sits at -0.25 with alpha 0.5 and the new one
			// at 0.5.
			if(method==MenuOpenMethod.pop)
			{
				m2=cm;
				m1=menu;
			}
			currentAnim=new ActionEventAdapter(0.3f,delegate(object s, float dt, float prog, object pocket) {
				if(method==MenuOpenMethod.pop)
					prog=1-prog;
				// This undoes the zeroing above once the slide positions the menu. For pop the
				// incoming menu is m1, so the next lines fade it in from 0.
				menu.widget.alpha=1;
				prog=AbstractAction.EaseOut01(prog);
				m1.setXPos(-prog*0.5f);
				m2.setXPos(1-prog);
				m1.widget.alpha=1-prog;
			});
			currentAnim.onFinish+=delegate (object s, ActionEventArgs a){
				cm.gameObject.SetActive(false);
			};
			currentAnim.fire();
			break;
		default:
			// not implemented animation type!
			break;
		}

		// currentMenu changes at once while the slide may still run, so later requests compare
		// against the new menu.
		currentMenu=menu;
	}

	public void openTutorial()
	{
		tutorialPopup.open();
	}

	public void openMenu(BaseMenuManager menu,MenuOpenMethod method,MenuAnimation animation=MenuAnimation.Custom)
	{
		if(currentMenu!=menu)
		{
			// While one laggy switch is pending, any new request is dropped rather than queued.
			if(waitingLaggyOperation.hasMenu)
			{
				//busy!
				return;
			}
			if(currentMenu.LaggyClose||menu.LaggyOpen)
			{
				currentMenu.willClose(animation!=MenuAnimation.None);
				menu.willOpen(animation!=MenuAnimation.None);
				// Relies on the menu converting to bool, which is true when it exists.
				waitingLaggyOperation.hasMenu=menu;
				waitingLaggyOperation.anim=animation;
				waitingLaggyOperation.method=method;
				waitingLaggyOperation.nextMenu=menu;
				waitingLaggyOperation.requestTime=Time.time;
			}
			else
				openMenuDirect(menu,method,animation);
		}
	}

	public void pushMenu(BaseMenuManager menu,MenuAnimation animation=MenuAnimation.Custom)
	{
		openMenu(menu,MenuOpenMethod.push,animation);
	}
	
	public void popToMenu(BaseMenuManager menu,MenuAnimation animation=MenuAnimation.Custom)
	{
		openMenu(menu,MenuOpenMethod.pop,animation);
	}

	public void pushMenuSlidind(BaseMenuManager menu)
	{
		openMenu(menu,MenuOpenMethod.push,MenuAnimation.Custom);
	}
	
	public void popToMenuSlidind(BaseMenuManager menu)
	{
		openMenu(menu,MenuOpenMethod.pop,MenuAnimation.Custom);
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}

	void clearwaitingLaggyOperation()
	{
		waitingLaggyOperation.hasMenu=false;
		waitingLaggyOperation.nextMenu=null;
	}

	void Update()
	{
		foreach (var item in Camera.allCameras) {
			item.clearFlags=CameraClearFlags.SolidColor|CameraClearFlags.Depth;
		}

		openMenuArgs waiting=waitingLaggyOperation;
		if(waiting.hasMenu)
		{
			// The switch never runs within 0.015 s of the request, giving willOpen and willClose a
			// chance to act first.
			if(waiting.requestTime+0.015f<Time.time)
			{
				// At the 60 fps target the threshold is 1.5/60 = 0.025 s. A 0.02 s frame lets the
				// switch run, while a 0.04 s frame makes it wait until 0.5 s after the request,
				// when it runs regardless.
				bool sufficientDelta=Time.deltaTime<(1.5f)*(1f/Application.targetFrameRate);
				//slideAnimation runs for x seconds do not critical delayed operation, 
				if(sufficientDelta||(waiting.requestTime+0.5f<Time.time))
				{
					openMenuDirect(waiting.nextMenu,waiting.method,waiting.anim);
					clearwaitingLaggyOperation();
				}
			}
		}
	}

	

}
