/*
 * Finds the sheet key naming a sprite's current frame, keeps it, and reapplies it to the sprite on
 * enable and destroy while editing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FrameNameHolder : MonoBehaviour {

	public Sprite sprite;

	public string frameName;
	public void setFrameAndName(Sprite f)
	{
		sprite=f;
		Debug.Log(sprite);
		Debug.Log(sprite.Sheet);
		Debug.Log(sprite.SheetIndex);
		Debug.Log(sprite.Frame);
		Debug.Log(sprite.thisTransform);
		Debug.Log(sprite.anchor);
		Debug.Log(sprite);
		
		var sheet = sprite.Sheet;
		for(int i=0; i< sheet.frames.Count;i++)
		{
			Frame fr = sheet.frames[i];
			// Keys are read at the matched frame's index, so frames and keys must stay parallel;
			// with no match, frameName keeps its old value.
			if(fr == f.Frame)
			{
				frameName  = sheet.keys[i];
				Debug.Log(frameName);
			
				break;
			}
		}
	}

	void Start () {
		// Edit-mode runs keep the component.
		if(Application.isPlaying){
			this.DestroyObj(this);
		}

	}

	void OnEnable () {
		Debug.Log(sprite);
		if(sprite!=null)
		{
			Debug.Log(sprite.Sheet);
			Debug.Log(sprite.SheetIndex);
			Debug.Log(sprite.Frame);
			Debug.Log(sprite.thisTransform);
			Debug.Log(sprite.anchor);
		}
	
		if(sprite!=null)
		      	 sprite.setFrameName(frameName);

	}

	void OnDestroy(){
		if(sprite!=null)
		      	 sprite.setFrameName(frameName);
	}
}
