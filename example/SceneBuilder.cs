/*
 * Builds the app's scene in code and lets a caller press its buttons by name. The constructor
 * makes three inactive roots, fills each manager's fields with widgets made by the small static
 * helpers, links the menus to each other and to GUIManager, then activates the roots. Child,
 * Widget and Stretch underlie the other helpers, and each helper returns the component the caller
 * stores. Tap sees only buttons on active objects, so it follows whichever screens are open.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// Builds the app's scene in code, as the engine would load it: the AR camera, AGManager, and the UI root
/// with GUIManager and its six screens. Links are made from siteAddress (e.g. "http://127.0.0.1:8765/").
/// Everything is built inactive and switched on at the end, so each Awake finds its fields set.
/// </summary>
public class SceneBuilder
{
	public Light FlashLight;
	public AGManager Ag;
	public GUIManager Gui;
	public MainMenuManager MainMenu;
	public CameraMenuManager CameraMenu;
	public ImageOptionsManager ImageOptions;
	public AboutPage About;
	public MapsMenu Maps;
	public TutorialPopup Tutorial;

	public SceneBuilder(string siteAddress)
	{
		var ar = new GameObject("AR Camera");
		ar.SetActive(false);
		ar.tag = "MainCamera";
		var arCamera = ar.AddComponent<Camera>();
		ar.AddComponent<QCARBehaviour>();
		ar.AddComponent<VideoBackgroundBehaviour>();
		// This light is shared: CameraMenu.flashLight points at it further down.
		FlashLight = Child(ar.transform, "Flash Light").AddComponent<Light>();

		var agObject = new GameObject("AGManager");
		agObject.SetActive(false);
		Ag = agObject.AddComponent<AGManager>();
		Ag.arCamera = arCamera;
		var quad = Child(agObject.transform, "Quad");
		quad.AddComponent<MeshFilter>();
		quad.AddComponent<MeshRenderer>();
		Ag.quadGameobjectRes = quad.transform;
		// Shader.Find takes a shader name, and Unlit/Texture is one of Unity's built-in shaders.
		Ag.unlitMaterial = new Material(Shader.Find("Unlit/Texture"));

		var root = new GameObject("UI Root");
		root.SetActive(false);
		var uiRoot = root.AddComponent<UIRoot>();
		var uiCamera = Child(root.transform, "UI Camera").AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.depth = 1;
		// A depth-only clear at depth 1 draws the UI over what lower-depth cameras rendered
		// without erasing it.
		uiCamera.clearFlags = CameraClearFlags.Depth;
		var gm = Child(root.transform, "GUIManager");
		gm.AddComponent<UIPanel>();
		Gui = gm.AddComponent<GUIManager>();
		Gui.root = uiRoot;

		MainMenu = Menu<MainMenuManager>(gm.transform, "MainMenu");
		MainMenu.background = Stretch(Widget<UITexture>(MainMenu.transform, "background"), MainMenu.transform);
		MainMenu.topBar = Bar(MainMenu.transform, true);
		MainMenu.bottomBar = Bar(MainMenu.transform, false);
		var bar = MainMenu.bottomBar.transform;
		// The lambdas read the CameraMenu, About and Maps fields when clicked, so they work even
		// though those fields are filled later; a method group such as Gui.openTutorial binds at
		// once and needs its object already made.
		Button(bar, "camera", () => Gui.pushMenu(CameraMenu));
		Button(bar, "about", () => Gui.pushMenu(About));
		Button(bar, "maps", () => Gui.pushMenu(Maps));
		Button(bar, "tutorial", Gui.openTutorial);

		CameraMenu = Menu<CameraMenuManager>(gm.transform, "CameraMenu");
		CameraMenu.flashLight = FlashLight;
		CameraMenu.topBar = Bar(CameraMenu.transform, true);
		CameraMenu.bottomBar = Bar(CameraMenu.transform, false);
		bar = CameraMenu.bottomBar.transform;
		// A method group, unlike a lambda, needs CameraMenu set here, which is why the camera
		// menu's own buttons come after its creation.
		CameraMenu.backbutton = Button(CameraMenu.topBar.transform, "back", CameraMenu.backAction);
		Button(bar, "shot", CameraMenu.takeShot);
		var torch = Button(bar, "torch", CameraMenu.toggleFlashLight).transform;
		CameraMenu.flashLightOpen = Widget<UISprite>(torch, "torch on");
		CameraMenu.flashLightClosed = Widget<UISprite>(torch, "torch off");
		// The thumbnail texture is a 100x100 child of the "last" button, so tapping the picture
		// taps the button.
		CameraMenu.lastImage = Texture(Button(bar, "last", CameraMenu.LastImageAction).transform, "last image", 100, 100);

		ImageOptions = Menu<ImageOptionsManager>(gm.transform, "ImageOptions");
		CameraMenu.imageOptionsManager = ImageOptions;
		ImageOptions.background = Stretch(Widget<UITexture>(ImageOptions.transform, "photo"), ImageOptions.transform);
		ImageOptions.topBar = Bar(ImageOptions.transform, true);
		ImageOptions.bottomBar = Bar(ImageOptions.transform, false);
		bar = ImageOptions.bottomBar.transform;
		// Back from the image options returns to the camera screen, not to the main menu.
		ImageOptions.backButton = Button(ImageOptions.topBar.transform, "back", () => Gui.popToMenu(CameraMenu));
		var save = Button(bar, "save", ImageOptions.save);
		ImageOptions.saveButton = save.gameObject.AddComponent<ToonBoomAnimation>();
		// Gives the save button's animation two clips of 12 frames each; at TBData's default 24
		// frames a second, each plays for half a second at speed 1. Neither clip has event frames.
		ImageOptions.saveButton.data = new TBData { animationInfo = new TBData.AnimationInfo {
			animations = new[] { new TBData.AnimationInfo.Clip { frameCount = 12 }, new TBData.AnimationInfo.Clip { frameCount = 12 } } } };
		ImageOptions.label = Label(save.transform, "save label");
		ImageOptions.fbbutton = Button(bar, "share", ImageOptions.shareWithFacebook);
		ImageOptions.labelFB = Label(ImageOptions.fbbutton.transform, "share label");
		ImageOptions.fbloading = Loading(ImageOptions.fbbutton.transform);

		About = Menu<AboutPage>(gm.transform, "About");
		About.link = siteAddress + "about.json";
		About.topBar = Bar(About.transform, true);
		About.backButton = Button(About.topBar.transform, "back", () => Gui.popToMenu(MainMenu));
		About.scrollView = ScrollView(About.transform, "scroll");
		About.topLogo = Texture(About.scrollView.transform, "top logo", 200, 100);
		About.label = Label(About.scrollView.transform, "text");
		About.bottomLogo = Texture(About.scrollView.transform, "bottom logo", 200, 100);
		About.loading = Loading(About.transform);

		Maps = Menu<MapsMenu>(gm.transform, "Maps");
		Maps.topBar = Bar(Maps.transform, true);
		Maps.backButton = Button(Maps.topBar.transform, "back", () => Gui.popToMenu(MainMenu));
		Maps.scrollView = ScrollView(Maps.transform, "scroll");
		Maps.table = Child(Maps.scrollView.transform, "table").AddComponent<UITable>();
		// The cell is made under Maps rather than the table, so the table holds only the rows made
		// from it.
		Maps.cellRes = Child(Maps.transform, "cell").AddComponent<MapsViewCell>();
		// A null name puts the widget on the cell object itself, not on a child.
		Maps.cellRes.widget = Widget<UIWidget>(Maps.cellRes.transform, null);
		Maps.cellRes.title = Label(Maps.cellRes.transform, "title");
		Maps.cellRes.subTitle = Label(Maps.cellRes.transform, "sub title");
		Maps.cellRes.scrollViewDragger = Maps.cellRes.gameObject.AddComponent<UIDragScrollView>();

		var tutorial = Child(gm.transform, "Tutorial");
		Tutorial = tutorial.AddComponent<TutorialPopup>();
		Tutorial.widget = tutorial.AddComponent<UIWidget>();
		Tutorial.jsonAdress = siteAddress + "tutorial.json";
		Tutorial.backButton = Button(tutorial.transform, "close", Tutorial.close);
		Tutorial.scroll = ScrollView(tutorial.transform, "scroll");
		Tutorial.grid = Child(Tutorial.scroll.transform, "grid").AddComponent<UIGrid>();
		// Screen.width is read when the scene is built, so Main's SetScreen must come first; with
		// 720x1280 every page and grid cell is 720 wide.
		Tutorial.grid.cellWidth = Screen.width;
		Tutorial.cellRes = Child(tutorial.transform, "page").AddComponent<TutorialCell>();
		Tutorial.cellRes.widget = Widget<UIWidget>(Tutorial.cellRes.transform, null);
		Tutorial.cellRes.widget.width = Screen.width;
		Tutorial.cellRes.text = Label(Tutorial.cellRes.transform, "text");
		Tutorial.cellRes.texture = Texture(Tutorial.cellRes.transform, "picture", 200, 100);
		Tutorial.cellRes.scrollViewDragger = Tutorial.cellRes.gameObject.AddComponent<UIDragScrollView>();
		Tutorial.loading = Loading(tutorial.transform);
		var pages = Child(tutorial.transform, "page dots").AddComponent<PageIndexList>();
		pages.widget = Widget<UIWidget>(pages.transform, null);
		pages.grid = Child(pages.transform, "grid").AddComponent<UIGrid>();
		// Each page dot is a sprite with a "lit" sprite child.
		pages.itemRes = Widget<UISprite>(pages.transform, "dot");
		Widget<UISprite>(pages.itemRes.transform, "lit");
		Tutorial.pageIndexList = pages;
		Gui.mainMenu = MainMenu;
		Gui.cameraMenu = CameraMenu;
		Gui.tutorialPopup = Tutorial;

		// Activation runs the deferred Awakes root by root: the AR camera first, then AGManager,
		// then the whole UI.
		ar.SetActive(true);
		agObject.SetActive(true);
		root.SetActive(true);
	}

	/// <summary>
	/// Taps the button of that name on the open screens (the tutorial popup first), as a finger would.
	/// </summary>
	public bool Tap(string name)
	{
		// The tutorial sits under GUIManager, so Gui's search also reaches its buttons; trying the
		// popup first makes a name found on both resolve to the popup's button.
		var screens = Tutorial.gameObject.activeInHierarchy ? new Component[] { Tutorial, Gui } : new Component[] { Gui };
		foreach (var screen in screens)
			foreach (var button in screen.GetComponentsInChildren<UIButton>())
				if (button.name == name && EngineHost.ClickButton(button))
					return true;
		return false;
	}

	static GameObject Child(Transform parent, string name)
	{
		var go = new GameObject(name);
		// Setting the parent of a fresh object keeps its world position, which for a new object is
		// the origin.
		go.transform.parent = parent;
		return go;
	}

	static T Widget<T>(Transform parent, string name) where T : UIWidget
	{
		// A null name adds the widget to the parent itself instead of to a new child.
		return (name == null ? parent.gameObject : Child(parent, name)).AddComponent<T>();
	}

	static T Stretch<T>(T widget, Transform target) where T : UIWidget
	{
		// Ties all four edges to the target; the anchors' relative and absolute values are left as
		// they are, and Bar overrides some of them.
		widget.leftAnchor.target = widget.rightAnchor.target = widget.bottomAnchor.target = widget.topAnchor.target = target;
		return widget;
	}

	static T Menu<T>(Transform parent, string name) where T : BaseMenuManager
	{
		var go = Child(parent, name);
		var screen = go.AddComponent<T>();
		// The screen's widget is stretched over GUIManager, so every menu covers the whole UI
		// area.
		screen.widget = Stretch(go.AddComponent<UIWidget>(), parent);
		return screen;
	}

	static MenuBar Bar(Transform parent, bool top)
	{
		var widget = Stretch(Widget<UISprite>(parent, top ? "top bar" : "bottom bar"), parent);
		// A top bar spans from 100 units below the parent's top edge up to that edge (relative 1,
		// absolute -100 to 0), and a bottom bar from the bottom edge up 100 units (relative 0,
		// absolute 0 to 100). Left and right stay stretched.
		widget.bottomAnchor.relative = widget.topAnchor.relative = top ? 1 : 0;
		widget.bottomAnchor.absolute = top ? -100 : 0;
		widget.topAnchor.absolute = top ? 0 : 100;
		var bar = widget.gameObject.AddComponent<MenuBar>();
		bar.widget = widget;
		return bar;
	}

	static UIButton Button(Transform parent, string name, EventDelegate.Callback onClick)
	{
		var button = Widget<UISprite>(parent, name).gameObject.AddComponent<UIButton>();
		// Each button is a sprite with a UIButton on the same object, so its name is both the
		// command word and the name Tap matches.
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}

	static UILabel Label(Transform parent, string name)
	{
		return Widget<UILabel>(parent, name);
	}

	static UITexture Texture(Transform parent, string name, int width, int height)
	{
		var texture = Widget<UITexture>(parent, name);
		texture.width = width;
		texture.height = height;
		return texture;
	}

	static LoadingWidget Loading(Transform parent)
	{
		// Every loading indicator is a sprite named "loading" under its parent.
		var widget = Widget<UISprite>(parent, "loading");
		var loading = widget.gameObject.AddComponent<LoadingWidget>();
		loading.widget = widget;
		return loading;
	}

	static UIScrollView ScrollView(Transform parent, string name)
	{
		var go = Child(parent, name);
		// The UIPanel is added before the UIScrollView, on the same object.
		go.AddComponent<UIPanel>();
		return go.AddComponent<UIScrollView>();
	}
}
