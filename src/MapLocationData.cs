/*
 * Supplies the list of map locations. locations returns a cached array, or parses JSON saved in
 * PlayerPrefs, or falls back to defaults stored in a ScriptableObject asset loaded from Resources.
 * downloadLocations fetches JSON from that asset's server address and writes it to PlayerPrefs.
 * The download therefore takes effect only when no list is cached yet, such as on the next launch.
 */
using System;
using SimpleJson;
using System.Collections;

using UnityEngine;

[System.Serializable]
public class MapLocation
{
	public string name;
	public string subName;
	public float latitude;
	public float longitude;
}

[Serializable]
public class MapLocationHolder
{
	public MapLocation[] locations;
}

public class MapLocationData : ScriptableObject
{	

	public const string MAP_LOCATIONS_KEY="Map Locations";


	public const string RESOURCE_PATH="Data/DefaultLocations";


	private static MapLocationData shared;


	public string ServerAdres;
	private static MapLocation[] _locations;

	[HideInInspector]
	[SerializeField]
	private MapLocation[] _defaultLocations;

	public MapLocationData(){}
	public static MapLocationData Shared
	{
		get{
			// The Unity object check also reloads after the asset is destroyed. A missing resource
			// leaves it null.
			if(!shared)
				shared=(MapLocationData)Resources.Load(RESOURCE_PATH);
			return shared;
		}
	}

	public MapLocation[] defaultLocations {
		get {
			return this._defaultLocations;
		}
		set {
			this._defaultLocations = value;
		}
	}


	public static MapLocationData construct()
	{
		MapLocationData ne=CreateInstance<MapLocationData>();
		return ne;
	}

	public static MapLocation[] locations
	{
		get{
			if(_locations==null)
			{
				string savedString=PlayerPrefs.GetString(MAP_LOCATIONS_KEY,string.Empty);
				if(savedString.Length==0)
				{
					// Defaults are returned without caching, so the saved string is checked again
					// on the next read.
					if(Shared!=null)
						return shared.defaultLocations;
					return null;
				}
				_locations=deserialize(savedString);
			}
			return _locations;
		}set{
			
			_locations=value;
			// The setter both caches and persists the array, so later launches read it back.
			PlayerPrefs.SetString(MAP_LOCATIONS_KEY,serialize(value));
		}
	}



	public static void requestLocations(Action<MapLocation[]> handleLocations)
	{
		// Calls back synchronously with whatever locations holds, which can be null.
		handleLocations(locations);
	}

	public static string serialize(MapLocation[] locations)
	{
		if(locations==null)
			return null;
		MapLocationHolder lLocationHolder=new MapLocationHolder();
		lLocationHolder.locations=locations;
		string serializedString =SimpleJson.SimpleJson.SerializeObject(lLocationHolder);
		return serializedString;
	}

	public static MapLocation[] deserialize(string str)
	{
		// An empty string yields null, while a null string would throw at Length.
		if(str.Length==0)
			return null;
		var a=SimpleJson.SimpleJson.DeserializeObject<MapLocationHolder>(str);
		return a.locations;
	}

	public static void downloadLocations()
	{
		var sh=Shared;
		if(sh&&sh.ServerAdres!=null&&sh.ServerAdres.Length>0)
		{
			AGManager.Instance.StartCoroutine(sh.download());
		}
	}

	IEnumerator download()
	{
		var www=new WWW(ServerAdres);
		yield return www;
		if(www.error==null||www.error.Length==0)
		{
			string res=www.text;
			// The stored text skips the response's first character. Because _locations is not
			// reset, a list already cached this session stays in use until restart.
			PlayerPrefs.SetString(MAP_LOCATIONS_KEY,res.Substring(1));
		}
	}
}
