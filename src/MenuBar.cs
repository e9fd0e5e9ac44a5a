/*
 * Slides a bar widget on or off its screen edge by tweening its top and bottom anchor offsets.
 * Awake picks the edge from the anchor positions and records the current offsets as the open
 * position. It then mirrors them across the edge to get the closed position. changeOpenState
 * tweens toward the target over 0.3 s, starting from the live position if a tween is already
 * running.
 */
using UnityEngine;

public class MenuBar : MonoBehaviour 
{
	private enum Edge
	{
		bottom,top
	}

	private struct absolutPair
	{
		public float top;
		public float bottom;

		public absolutPair(float top, float bottom)
		{
			this.top=top;
			this.bottom=bottom;
		}
	}

	public UIWidget widget;
	private Edge edge;
	private Vector2 startAbsoluts;
	private Vector2 targetAbsolutes;

	private absolutPair opens;
	private absolutPair closes;
	private AbstractAction action;



	void Awake()
	{
		float center=(widget.bottomAnchor.relative+widget.topAnchor.relative)*0.5f;
		// Anchors centred below half the parent's height count as the bottom edge.
		if(center<0.5f)
		{
			edge=Edge.bottom;
		}
		else
		{
			edge=Edge.top;
		}
		opens=currentAbsolutePair;
		switch (edge) {
		case Edge.bottom:
			// For a bottom bar with top 100 and bottom 0, closed is top 0 and bottom -100, one
			// height below its edge. For a top bar with top 0 and bottom -80, closed is top 80 and
			// bottom 0.
			closes=new absolutPair(opens.bottom,-opens.top+2*opens.bottom);
			break;
		case Edge.top:
			closes=new absolutPair(opens.top*2-opens.bottom,opens.top);
			break;
		}
	}

	/**
	 * This Method change current state with animation
	 **/
	public void changeOpenState (bool open)
	{
		absolutPair start;


		if(action!=null)
		{
			action.stop();
			// An interrupted tween restarts from where the bar is now, avoiding a jump.
			start=currentAbsolutePair;
		}
		else
		{

			if(open)
			{
				start=this.closes;
			}
			else{
				start=opens;
			}
			// With no tween running, the bar first snaps to the opposite state, so opening an
			// already open bar replays the slide.
			this.setPair(start);
		}
		absolutPair p;
		if(open)
		{
			p=opens;
		}
		else
		{
			p=closes;
		}
		this.action=new ActionEventAdapter(0.3f,delegate(object s, float dt, float prog, object pk) {
			absolutPair next=new absolutPair(start.top+prog*(p.top-start.top),start.bottom+prog*(p.bottom-start.bottom));
			this.setPair(next);
		});
		action.moveType=AbstractAction.MoveType.EaseIn;
		
		
		action.onFinish+=delegate (object s, ActionEventArgs a) {
			// Only the latest tween clears action, so an older tween finishing later leaves the
			// newer one in place.
			if(action==s)
			{
				action=null;
			}
		};
		
		action.fire();
	}

	void setPair(absolutPair p)
	{
		// Casting truncates toward zero, so the bar moves in whole units.
		this.widget.topAnchor.absolute=(int)p.top;
		this.widget.bottomAnchor.absolute=(int)p.bottom;
	}

	absolutPair currentAbsolutePair
	{
		get{
			return new absolutPair(widget.topAnchor.absolute,widget.bottomAnchor.absolute);
		}
	}
}
