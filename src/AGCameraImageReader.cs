/*
 * Captures one frame as drawn by a chosen camera and passes it to a callback. readImage attaches a
 * reader to that camera's object, records each camera's enabled flag, leaves only the chosen
 * camera's object active and starts read. read waits for the frame to finish, copies the whole
 * screen into an RGB24 texture, reactivates objects from the saved flags, calls onRead, then
 * disables itself and calls DestroyObj.
 */
using UnityEngine;
using System.Collections;
using System;

public class AGCameraImageReader : MonoBehaviour {

	public static void readImage(int width,int height,Camera camera,Action<Texture> onRead){
		var reader = camera.gameObject.AddComponent<AGCameraImageReader>();
		reader.onRead = onRead;
		reader.width = width;
		reader.height = height;
		reader.readEnabledStatus(camera);
		reader.i = 0;
		reader.StartCoroutine(reader.read());
	}
	private Action<Texture> onRead;
	private int width;
	private int height;
	private bool[] enabledStatus;
	private Camera[] cams;
	private int i;
	private void loadEnabledStatus(){
		for(int a=0;a<cams.Length;a++){
			cams[a].gameObject.SetActive(enabledStatus[a]);
			Debug.Log(cams[a]+": "+cams[a].gameObject.activeSelf);
		}
	
	}
	
	private void readEnabledStatus(Camera cam){
		cams = Camera.allCameras;
		// Entry a of enabledStatus pairs with cams[a] when restoring.
		enabledStatus = new bool[cams.Length];
		for(int a=0;a<cams.Length;a++){
			
			
			enabledStatus[a] = cams[a].enabled;
			cams[a].gameObject.SetActive(cams[a]==cam);
			Debug.Log(cams[a]+" "+cams[a].gameObject.activeSelf+cams[a].depth);
			
		}
	}
	private AGCameraImageReader reader{
		get {
			return this;
		}
	}
	
	void LatedUpdate(){
		i++;
		if(i==2){
			this.enabled = false; //do not call Update repeatly
			reader.StartCoroutine(reader.read());
		}
	}

	void LdateUpdate(){
		var t2d = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		
		t2d.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		t2d.Apply();
		onRead(t2d);
		this.enabled = false; //do not call Update repeatly
		this.DestroyObj(this);
	}
	
	IEnumerator read(){
		Debug.Log("start waiting");
		// ReadPixels copies the current render target, so it must run after rendering of this
		// frame has completed.
		yield return new WaitForEndOfFrame();
		Debug.Log("end waiting");
		var t = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		t.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		t.Apply();
			loadEnabledStatus();
			onRead(t);
			this.enabled = false; //do not call Update repeatly
			this.DestroyObj(this);
	}
}
