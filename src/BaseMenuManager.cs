/*
 * Base class for menu screens: subclasses override the willOpen/willClose and opening/closing
 * hooks and the LaggyOpen/LaggyClose flags, which are false here.
 */
using UnityEngine;

public class BaseMenuManager : MonoBehaviour {

	public UIWidget widget;

	public struct OpenCloseArgs {
		public GUIManager.MenuOpenMethod method;
		public GUIManager.MenuAnimation anim;
	}

	public virtual void willClose(bool animation) {}
	public virtual void willOpen(bool animation) {}
	
	/// <summary>
	/// Moves both anchors by p, so the width is kept; for example, p = -1 gives anchors -1 and 0.
	/// </summary>
	public void setXPos(float p)
	{
		widget.rightAnchor.relative = 1+p;
		widget.leftAnchor.relative=p;
	}

	public virtual void opening (BaseMenuManager.OpenCloseArgs args) {}

	
	public virtual void closing (BaseMenuManager.OpenCloseArgs args) {}
	
	
	public virtual bool LaggyOpen {
		get{return false;}
	}
	
	public virtual bool LaggyClose{
		get{return false;}
	}
}
