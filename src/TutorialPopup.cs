#define TB_TUTORIAL_TEST
using UnityEngine;
using System;

public class TutorialPopup : MonoBehaviour {
	
	public UIWidget widget;
	public string jsonAdress;
	public UIScrollView scroll;
	public TutorialCell cellRes;
	public UIGrid grid;
	TutorialCell[] cells;
	
	int updateId;
	
	public LoadingWidget loading;
	
	public PageIndexList pageIndexList;
	
	public UIButton backButton;
	
	void Start () {
		cellRes.gameObject.SetActive (false);
		
		scroll.onStoppedMoving = delegate() {
			pageIndexList.pageOpened ((int)(-scroll.panel.cachedTransform.localPosition.x / scroll.panel.width + 0.5f));
		};
	}
	
	public void open () {
		gameObject.SetActive (true);
		
		widget.alpha = 0;
		ActionEventAdapter action = new ActionEventAdapter (0.3f, delegate(object s, float dt, float prog, object pk) {
			widget.alpha = prog;
		});
		
		action.fire ();
		
		if (cells != null) {
			foreach (TutorialCell c in cells) {
				if (c) {
					this.DestroyObj (c.gameObject);
				}
			}
		}
		
		updateId++;
		int id = updateId;
		
		loading.setEnabled (true);
		pageIndexList.gameObject.SetActive (false);
		
		InternetResourceCash.Shared.getText (jsonAdress, delegate(string json) {
			if (id == updateId) {
				scroll.ResetPosition ();
				PageList list = null;
#if TB_TUTORIAL_TEST
				Debug.Log (json);
#endif
				try {
					string str = json;
					if (str [0] != '{') {
						str = json.Substring (1);
					}
					list = SimpleJson.SimpleJson.DeserializeObject <PageList> (str);
				} catch (Exception e) {
					Debug.Log (e + "\n" + json);
				}
				
				if (list != null && list.pages != null) {
					loading.setEnabled (false);
					pageIndexList.gameObject.SetActive (true);
					pageIndexList.setCount (list.pages.Length);
					
					cells = new TutorialCell[list.pages.Length];
					for (int i = 0;i < list.pages.Length;i++) {
						PageInfo pageInfo = list.pages [i];
						if (Application.isEditor) {
							pageInfo.text = (i + 1) + ": " + pageInfo.text;
						}
						TutorialCell cell = instantiateCell ();
						cell.name = (char)i + "_cell";
						cells [i] = cell;
						cell.model = pageInfo;
					}
					
					grid.repositionNow = true;
					scroll.transform.localPosition = new Vector3 (0, 0, 0);
				}
			}
		});
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			EventDelegate.Execute (backButton.onClick);
		}
	}
	
	
	public void close () {
		ActionEventAdapter action = new ActionEventAdapter (0.3f, delegate(object s, float dt, float prog, object pk) {
			widget.alpha = 1 - prog;
		});
		
		action.fire ();
		
		action.onFinish += delegate(System.Object sender, ActionEventArgs e) {
			gameObject.SetActive (false);
		};
	}
	
	
	TutorialCell instantiateCell () {
		TutorialCell cell = Instantiate (cellRes) as TutorialCell;
		cell.gameObject.SetActive (true);
		cell.widget.cachedTransform.parent = grid.transform;
		cell.widget.cachedTransform.localScale = new Vector3 (1, 1, 1);
		cell.scrollView = scroll;
		return cell;
	}
	
	[Serializable]
	public class PageList {
		public PageInfo[] pages;
	}
	
	[Serializable]
	public class PageInfo {
		public string text;
		public string ImageLink;
	}
	
	
}
