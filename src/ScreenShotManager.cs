/*
 * Debug panel that captures screenshots at 1x to 4x the screen size. A single counter, decremented
 * on each Update, drives it. The button sets the counter to 30 and freezes time, and Update
 * captures the shot at 0 and restores time. The panel stays hidden until the counter falls to -30,
 * which keeps it out of the shot.
 */
using UnityEngine;

public class ScreenShotManager : MonoBehaviour {

	
	int statusBarOffset;
	int superSize = 1;

	int screenShot = -1;
	
	void OnGUI () {

		if (screenShot > -30) {
			return;
		}				
			
		
		GUI.matrix = MonoBehaviourExtension.newPositionMatrix (pos);
		
		int size_h = Screen.height;
		int size_w = Screen.width; 
		
		
		// The toolbar index is zero-based, so subtracting and then adding 1 keeps superSize within
		// 1 to 4.
		superSize = GUILayout.Toolbar (superSize - 1, new string[]{"1x", "2x", "3x", "4x"}) + 1;
		
		size_h *= superSize;
		size_w *= superSize;
		
		GUILayout.Label ("resolutions: " + size_w + "x" + size_h);
		
		if (GUILayout.Button ("capture screen shot")) {
			screenShot = 30;
			Time.timeScale = 0;
		}
	
		float gs = 5;
		
		GUILayout.BeginHorizontal ();
		
		if (GUILayout.Button ("<")) {
			pos.x -= gs;
		}
		
		if (GUILayout.Button ("^")) {
			pos.y -= gs;
		}
		
		if (GUILayout.Button ("V")) {
			pos.y = pos.y + gs;
		}
		
		if (GUILayout.Button (">")) {
			pos.x += gs;
		}
		
		GUILayout.EndHorizontal ();
		
		GUI.matrix = Matrix4x4.identity;
	}
	
	Vector2 pos = Vector2.zero;
	
	void Update () {
		screenShot--;
		if (screenShot == 0) {
			Application.CaptureScreenshot ("screen shot.png", superSize);
			Time.timeScale = 1;
		}
	}
	
	
}
