/*
 * Bridges Unity to Android Java code for image files. SaveToPhotos encodes a texture as PNG and
 * writes it under the folder the Java side reports. It remembers that path and asks Java to scan
 * the file as media. ShareLastImageVia later hands that remembered path to the Java share call, so
 * it is meant to follow a save.
 */
using UnityEngine;
using System.IO;

public class EvlalioPlugin 
{

	private static string lastPath;

	private static AndroidJavaObject getCurrentActivity()
	{
		AndroidJavaClass uplayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity =  uplayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		return activity;
	}
	private static string getImagesPath()
	{
		AndroidJavaClass pathsClass = new AndroidJavaClass("com.evlalio.file.Paths");
		
		string path = pathsClass.CallStatic<string>("getImagesFile");
		return path;
	}

	public static void ShareLastImageVia(string name)
	{
		AndroidJavaClass pathsClass = new AndroidJavaClass("com.evlalio.file.Paths");
		// lastPath is static and set only in SaveToPhotos, so it is null until a save has run in
		// this process.
		pathsClass.CallStatic("ShareView",getCurrentActivity(),lastPath,name);
	}

	public static void SaveToPhotos (Texture2D t,string name)
	{
		byte[] bytes=t.EncodeToPNG();
		string outFile=getImagesPath()+"/"+name;
		lastPath=outFile;
		File.WriteAllBytes(outFile,bytes);
		AndroidJavaClass pathsClass = new AndroidJavaClass("com.evlalio.file.Paths");

		pathsClass.CallStatic("ScaneMedia",getCurrentActivity(),outFile);
	}

}
