/*
 * Cell that shows one tutorial page's text and an image loaded asynchronously. Each model
 * assignment bumps imageUpdateId, and a finished load applies its texture only if no newer model
 * has arrived, so a stale image never replaces the current page.
 */
using UnityEngine;

public class TutorialCell : MonoBehaviour {
	
	public UIWidget widget;
	public UIDragScrollView scrollViewDragger;
	public UITexture texture;
	public UILabel text;
	
	public UIScrollView scrollView {
		set {
			scrollViewDragger.scrollView = value;
		}
		
		get {
			return scrollViewDragger.scrollView;
		}
	}
	
	TutorialPopup.PageInfo _model;
	public TutorialPopup.PageInfo model {
		set {
			_model = value;
			// Cleared so that the previous page's image is not shown while the new one loads.
			texture.mainTexture = null;
			text.text = _model.text;
			
			imageUpdateId++;
			int id = imageUpdateId;
			InternetResourceCash.Shared.getImage (_model.ImageLink, (t) => {
				if (id == imageUpdateId) {
					texture.mainTexture = t;
				}
			});
		}
		
		get {
			return _model;
		}
	}
	
	int imageUpdateId;
	
}
