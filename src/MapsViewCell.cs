/*
 * One row of the maps list. Assigning model copies the location's name and sub-name into the two
 * labels, and scrollView reads and writes the drag script's scroll view.
 */
using UnityEngine;

public class MapsViewCell : MonoBehaviour {

	private MapLocation _model;

	public UIWidget widget;
	public UILabel title;
	public UILabel subTitle;
	public UIDragScrollView scrollViewDragger;
	public UIScrollView scrollView
	{
		get{
			return scrollViewDragger.scrollView;
		}set{
			scrollViewDragger.scrollView=value;
		}
	}

	public MapLocation model
	{
		get{
			return _model;
		}set{
			_model=value;
			title.text=_model.name;
			subTitle.text=_model.subName;
		}
	}
}
