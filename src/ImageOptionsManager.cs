/*
 * Drives the screen shown after a photo is taken. willOpen shows AGManager's last photo as
 * background and resets the save and share state. save stores the photo once and fades the label
 * to a confirmation text. shareWithFacebook saves first, then calls the platform share plugin.
 * opening and closing use 0.3 s delays to sequence fades and bars, and Escape triggers the back
 * button.
 */
using UnityEngine;

public class ImageOptionsManager : BaseMenuManager {

	
	public MenuBar bottomBar;
	public MenuBar topBar;
	public UITexture background;
	public UILabel label;
	public UILabel labelFB;
	public LoadingWidget fbloading;
	public UIButton fbbutton;
	public UIButton backButton;
	public ToonBoomAnimation saveButton;
	private bool saved;
	private bool sharedOnFacebook;
	private bool fbinitialized;
	private bool logingIn;
	
	
	void Awake () 
	{

	}
	public override void willOpen (bool animation)
	{
		base.willOpen (animation);
		// The reset happens here because the same instance is reopened for each new photo.
		background.mainTexture=AGManager.Instance.LastPhoto;
		saved=false;
		sharedOnFacebook=false;
		label.text="Resmi Kaydet";
		labelFB.text="Paylaş";
		saveButton.playAmination(1).speed=1;
		setFbButtonEnabled(true);
		
		TBStatistics.Shared.photoTaken(getPhotoInfo());
	}
	
	private void setFbButtonEnabled(bool v,bool forceLoadingDisabled=false)
	{
		
		// The spinner shows only while the button is disabled, unless forceLoadingDisabled hides
		// it anyway.
		fbloading.setEnabled(!forceLoadingDisabled&&!v);
		fbbutton.isEnabled=v;
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			EventDelegate.Execute(backButton.onClick);
	}
	
	void setBarsState (bool open)
	{
		this.bottomBar.changeOpenState(open);
		this.topBar.changeOpenState(open);
	}
	
	public void save ()
	{
		if(saved==false)
		{
			// saved stops the same photo being stored twice, for example when share calls save
			// after an explicit save.
			this.saved=true;
			AGManager.Instance.saveTexture(AGManager.Instance.LastPhoto);
			saveButton.playAmination(0).speed=0.5f;
			changeTextTo(label,"Kaydedildi");
			TBStatistics.Shared.photoSaved(getPhotoInfo());
		}
	}
	
	private string getPhotoInfo()
	{
		return AGManager.Instance.LastPhoto+" "+AGManager.Instance.LastPhoto.width+" x "+AGManager.Instance.LastPhoto.height;
	}
	
	public void shareWithFacebook ()
	{
		// The photo is saved before the share call, which sends the plugin's last saved path.
		this.save();
		TBStatistics.Shared.photoAttemptedToShared(getPhotoInfo());
		EvlalioPlugin.ShareLastImageVia("Ataturk'le");
	}
	
	
	private void changeTextTo(UILabel label,string text)
	{
		// oldProg holds the previous tick's raw progress, so the text swaps on the first tick at
		// or past halfway.
		float oldProg=0;
		ActionEventAdapter ac=new ActionEventAdapter(0.6f,delegate(object s, float dt, float prog, object pocket) {
			float rawProg=prog;
			if(prog<0.5f)  // fade out
			{
				// Over 0.6 s, progress 0.25 gives alpha 0.5 while fading out. Progress 0.75 gives
				// alpha 0.5 while fading in with the new text.
				prog*=2;
				Color c=label.color;
				c.a=1-prog;
				label.color=c;
			}
			else // fade in
			{
				if(oldProg<0.5f)
					label.text=text;
				prog*=2;
				prog=prog-1;
				Color c=label.color;
				c.a=prog;
				label.color=c;
			}
			oldProg=rawProg;
		});
		ac.fire();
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
	
	public override void opening (BaseMenuManager.OpenCloseArgs args)
	{
		base.opening(args);
		
		WaitSec ws=new WaitSec(0.3f);
		// The menu is hidden at once and shown with the bars after 0.3 s, the same delay menus use
		// before deactivating on close.
		this.widget.alpha=0;
		this.saveButton.gameObject.SetActive(false);
		ws.onFinish+=delegate (object s, ActionEventArgs a) {
			this.saveButton.gameObject.SetActive(true);
			this.widget.alpha=1;
			this.setBarsState(true);
		};ws.fire();
	}
}
