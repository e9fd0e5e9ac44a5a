/*
 * Adds bool and Unity object storage to PlayerPrefs: bools are stored as 1 or 0, and objects as
 * base64 text of BinaryFormatter bytes.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerPrefsExtension {
	public static bool GetBool(string key, bool defaultValue)
	{
		// Any stored number other than 1 reads as false.
		return PlayerPrefs.GetInt(key, defaultValue==true?1:0)==1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value==true?1:0);
	}

	
	public static UnityEngine.Object GetObject(string key, UnityEngine.Object defaultValue)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			// Without a stored value, a copy of the default is returned, so callers get a fresh
			// instance on both paths.
			return UnityEngine.Object.Instantiate(defaultValue);
		}
		string serialized = PlayerPrefs.GetString(key);
		
		
		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream(Convert.FromBase64String(serialized));
		 
		UnityEngine.Object fromStreamObj = (UnityEngine.Object)formatter.Deserialize( stream ) ;
		
		return UnityEngine.Object.Instantiate(fromStreamObj);
		
	}

	public static void SetObject( string key, UnityEngine.Object obj )
	{
		Debug.Log(obj.GetType().IsGenericType);

		System.Runtime.Serialization.ISurrogateSelector selector;

		MemoryStream stream = new MemoryStream();
		BinaryFormatter formatter = new BinaryFormatter();
		UnitySurrogateSelector unitySurrogate = new UnitySurrogateSelector();


		// Picks the surrogate selector for the object's runtime type, which the formatter then
		// uses.
		unitySurrogate.GetSurrogate( obj.GetType(), new System.Runtime.Serialization.StreamingContext(), out selector ) ;
		Debug.Log(selector);


		formatter.SurrogateSelector = selector;
		formatter.Serialize( stream, obj ); 
		
		PlayerPrefs.SetString( key, Convert.ToBase64String(stream.GetBuffer()) );
		
	}
}
