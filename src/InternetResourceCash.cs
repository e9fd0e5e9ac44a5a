/*
 * Keeps up to 15 downloaded images or texts in memory, keyed by URL, inside one scene-persistent
 * object created on first use of Shared. getImage and getText call back at once on a hit. On a
 * miss they start a download coroutine that stores the result and calls back, or calls back with
 * null on an error. Eviction follows insertion order, so the oldest entry goes first.
 */
using UnityEngine;
using System.Collections.Specialized;
using System;
using System.Collections;

public class InternetResourceCash : MonoBehaviour {
	private const int MaxElement=15;
	private static InternetResourceCash shared;

	private OrderedDictionary cash;

	private InternetResourceCash()
	{
		cash=new OrderedDictionary(MaxElement);
	}
	public static InternetResourceCash Shared
	{
		get{
			if(shared==null)
			{
				shared=new GameObject("internet resource cash").AddComponent<InternetResourceCash>();
				DontDestroyOnLoad(shared.gameObject);
			}
			return shared;
		}
	}

	void OnDestroy()
	{
		// Clearing the reference makes the next Shared access build a fresh object instead of
		// returning a destroyed one.
		shared=null;
	}
	public void getImage(string link,Action<Texture2D> complete)
	{
		object t=cash[link];
		if(t!=null)
			complete((Texture2D)t);
		else
			StartCoroutine(downloadAndStoreImage(link,complete));
	}

	IEnumerator downloadAndStoreImage(string link, Action<Texture2D> complete)
	{
		WWW w=new WWW(link);
		yield return w;
		// Failed downloads are not stored, so the next request for that link tries again.
		if (w.error != null && w.error.Length>0) {
			complete(null);
		} else {
			Texture2D result=w.texture;
			store(link,result);
			complete(result);
		}
	}

	IEnumerator downloadAndStoreText(string link, Action<string> complete)
	{
		WWW w=new WWW(link);
		Debug.Log(link);
		yield return w;
		if(w.error != null && w.error.Length>0) {
			complete(null);
		} else {
			string result=w.text;
			store(link,result);
			complete(result);
		}
	}
	private void store(string link,object obj)
	{
		// At 15 entries the oldest is removed first, so storing a 16th URL evicts the first one
		// stored.
		while (cash.Count>=MaxElement) {
			cash.RemoveAt(0);
		}
		cash[link]=obj;
	}
	public void getText(string link,Action<string> complete)
	{
		object t=cash[link];
		if(t!=null)
			complete((string)t);
		else
			StartCoroutine(downloadAndStoreText(link,complete));
	}
}
