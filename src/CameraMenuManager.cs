/*
 * Camera screen menu. It enables AR when about to open and disables it when about to close, and
 * shows AGManager's last photo as a thumbnail. It also toggles the torch, keeping a light and two
 * sprites in step. A shot waits 0.09 s, then asks AGManager for a capture, and opens
 * ImageOptionsManager when the capture finishes. opening fades the menu in with its bars after 0.3
 * s; closing hides the bars and deactivates the object after 0.3 s.
 */
using UnityEngine;

public class CameraMenuManager : BaseMenuManager
{
    public Light flashLight;
    public UITexture lastImage;

    public override void willOpen(bool animation)
    {
        base.willOpen(animation);
        AGManager.Instance.ArEnabled = true;
        // LastPhoto is null before the first shot, so the thumbnail may be empty.
        lastImage.mainTexture = AGManager.Instance.LastPhoto;
        resetFlashLight();
    }
    public override void willClose(bool animation)
    {
        base.willClose(animation);
        AGManager.Instance.ArEnabled = false;
        resetFlashLight();
    }

    private void resetFlashLight()
    {
        // The light follows AGManager's cached torch state, and exactly one of the two sprites is
        // enabled.
        flashLight.enabled = AGManager.Instance.FlashLightOpen;
        if (flashLight.enabled)
        {
            flashLightOpen.enabled = true;
            flashLightClosed.enabled = false;
        }
        else
        {
            flashLightOpen.enabled = false;
            flashLightClosed.enabled = true;
        }
    }

    public void toggleFlashLight()
    {
        AGManager.Instance.FlashLightOpen = !AGManager.Instance.FlashLightOpen;
        resetFlashLight();

    }
    public MenuBar bottomBar;
    public MenuBar topBar;
    public UISprite flashLightOpen;
    public UISprite flashLightClosed;
    public ImageOptionsManager imageOptionsManager;
    /// <summary>
    /// Hidden in the inspector, so it must be set from code before openOptions or backAction run.
    /// </summary>
    [HideInInspector]
    public GUIManager manager;

    public void takeShot()
    {
        var wsTakePic = new WaitSec(.09f);
        wsTakePic.onFinish += ws_onFinish;
        wsTakePic.fire();
    }

    void ws_onFinish(object sender, ActionEventArgs e)
    {
        // When AGManager is already capturing, takeShot returns false and openOptions is never
        // called.
        AGManager.Instance.takeShot(openOptions);
    }

public UIButton backbutton;

void Update()
{
    if (Input.GetKeyDown(KeyCode.Escape))
    {

        EventDelegate.Execute(backbutton.onClick);
    }
}


private void openOptions()
{
    manager.openMenu(imageOptionsManager, GUIManager.MenuOpenMethod.push, GUIManager.MenuAnimation.Custom);
}

public void LastImageAction()
{
    // Options open only when a photo already exists.
    if (AGManager.Instance.LastPhoto)
        openOptions();
}

public void backAction()
{
    manager.popToMenu(manager.mainMenu);
}


public override bool LaggyClose
{
    get { return true; }
}

public override bool LaggyOpen
{
    get { return true; }
}


public override void opening(BaseMenuManager.OpenCloseArgs args)
{
    base.opening(args);
    
    var ws = new WaitSec(.3f);
    widget.alpha = 0;
    ws.onFinish += (object s, ActionEventArgs a) =>
    {
        widget.alpha = 1;
        bottomBar.changeOpenState(true);
        topBar.changeOpenState(true);
    };
    ws.fire();
}
public override void closing(BaseMenuManager.OpenCloseArgs args)
{
    base.closing(args);
    bottomBar.changeOpenState(false);
    topBar.changeOpenState(false);
    var ws = new WaitSec(.3f);
    ws.onFinish += (object s, ActionEventArgs a) =>
    {
        this.gameObject.SetActive(false);
    };
    ws.fire();
}
}
