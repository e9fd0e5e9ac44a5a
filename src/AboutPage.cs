using System;
using UnityEngine;

using SimpleJson;

public class AboutPage : BaseMenuManager
{

	/// <summary>
	/// Shape of the about-page JSON; field names must match the JSON keys.
	/// </summary>
	[Serializable]
	public class Model {
		public string topImageLink;
		public string text;
		public string bottomImageLing;
		public int fontSize;

	}

	/// <summary>
	/// The label.
	/// </summary>
	public UILabel label;                      
	/// <summary>
	/// The top logo.
	/// </summary>
	public UITexture topLogo;                  
	/// <summary>
	/// The bottom logo.
	/// </summary>
	public UITexture bottomLogo;               
	/// <summary>
	/// The loading.
	/// </summary>
	public LoadingWidget loading;        
	/// <summary>
	/// The link.
	/// </summary>
	public string link;                        
	/// <summary>
	/// The top bar.
	/// </summary>
	public MenuBar topBar;                               
	/// <summary>
	/// The back button.
	/// </summary>
	public UIButton backButton;                     
	/// <summary>
	/// The scroll view.
	/// </summary>
	public UIScrollView scrollView;                    

	/// <summary>
	/// closing the specified args.
	/// </summary>
	/// <param name="args">Arguments.</param>

	public override void closing(BaseMenuManager.OpenCloseArgs args)
	{
		// The page is hidden 0.3 s after the bars start closing, leaving time for them to animate.
		base.closing(args);
		setBarsState(false);
		var ws = new WaitSec (.3f);
		ws.onFinish += (object s , ActionEventArgs a) => {
			this.gameObject.SetActive(false);
		};
		ws.fire();
	}

	/// <summary>
	/// opening the specified args.
	/// </summary>
	/// <param name="args">Arguments.</param>
	public override void opening (BaseMenuManager.OpenCloseArgs args){
		base.opening (args);
		scrollView.ResetPosition ();
		var ws = new WaitSec (.3f);
		// Hidden until the 0.3 s delay, then shown all at once together with the bars.
		widget.alpha = 0;
		ws.onFinish += (object s , ActionEventArgs a) => {
			widget.alpha = 1;
			setBarsState(true);
		};
		ws.fire();
		loading.setEnabled(true);
		InternetResourceCash.Shared.getText (link,
		                                     (string result) => {
			Model item = null;
			try{
				string json = result;

				// Drops a single leading character before the opening brace, such as a byte-order
				// mark. An empty result throws here and is caught below.
				if (json [0] != '{') {
					json = result.Substring (1);
				}
				item = (Model)SimpleJson.SimpleJson.DeserializeObject (json , typeof(Model));
			}
			catch(Exception e){
				Debug.Log(e);
			}
			// If parsing fails, the loading indicator stays on and no content is shown.
			if(item != null){
			loading.setEnabled (false);
			label.text = item.text;
			label.fontSize = item.fontSize;
			scrollView.ResetPosition ();
			InternetResourceCash.Shared.getImage (item.topImageLink,
			                                      (Texture2D t) => {
				topLogo.mainTexture = t;
			});
			InternetResourceCash.Shared.getImage (item.bottomImageLing,
			                                      (Texture2D t) => {
				bottomLogo.mainTexture = t;
			});
			}
		});

	}

	/// <summary>
	/// Sets the state of the bars.
	/// </summary>
	/// <param name="open">If set to <c>true</c> open.</param>
	void setBarsState (bool open)
	{
		topBar.changeOpenState (open);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		resizeWdth (bottomLogo);
		resizeWdth (topLogo);
		if (Input.GetKeyDown (KeyCode.Escape)) {
			EventDelegate.Execute (backButton.onClick);
		}
		
	}

	/// <summary>
	/// Resizes the width.
	/// </summary>
	/// <param name="texture">Texture.</param>
	void resizeWdth (UITexture texture)
	{
		if (texture.mainTexture != null) {
			// Keeps the image aspect at a fixed height: a 400x200 texture at height 100 gives
			// width 200.
			texture.width = texture.height * texture.mainTexture.width / texture.mainTexture.height;
		}
	}

	}
