using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the enabled sheets by index; replica sheets get indexes of their own, handed out as
/// (originalIndex + 1) * 10000 + replica index.
/// </summary>
public class SpriteSheetManager : MonoBehaviour
{
	static SpriteSheetManager singelton;

	public List<SpriteSheet> sheets;
	List<ReplicaSpriteSheet> replicaSheets;

	public static SpriteSheetManager Singelton
	{
		get
		{
			if(singelton == null)
			{
				singelton = new GameObject("sprite sheet manager").AddComponent<SpriteSheetManager>();
				DontDestroyOnLoad(singelton.gameObject);
				singelton.sheets = new List<SpriteSheet>();
				singelton.replicaSheets = new List<ReplicaSpriteSheet>();
			}
			return singelton;
		}
	}

	public int addSheet(SpriteSheet sheet)
	{
		int index = sheet.Index;
		while(sheets.Count <= index)
		{
			sheets.Add(null);
		}
		sheets[index] = sheet;
		return index;
	}

	public void removeSheet(int index)
	{
		sheets[index] = null;
	}

	/// <summary>
	/// Takes the first free replica slot, else a new one.
	/// </summary>
	public int addReplicaSheet(ReplicaSpriteSheet sheet)
	{
		int index = replicaSheets.IndexOf(null);
		if(index < 0)
		{
			index = replicaSheets.Count;
			replicaSheets.Add(sheet);
		}
		else
		{
			replicaSheets[index] = sheet;
		}
		return index;
	}

	public void removeReplicaSheet(int index)
	{
		replicaSheets[index] = null;
	}

	public SpriteSheet getSheet(int index)
	{
		if(index >= 10000)
		{
			return replicaSheets[index % 10000];
		}
		return sheets[index];
	}

	public SpriteSheet getOriginalSheet(int index)
	{
		return sheets[index / 10000 - 1];
	}

	/// <summary>
	/// Every enabled sheet, the farthest (highest z) first.
	/// </summary>
	public List<SpriteSheet> sortedSheets
	{
		get{
			var list = new List<SpriteSheet>();
			foreach(var sheet in sheets)
			{
				if(sheet != null)
					list.Add(sheet);
			}
			foreach(var sheet in replicaSheets)
			{
				if(sheet != null)
					list.Add(sheet);
			}
			list.Sort((a, b) => b.transform.position.z.CompareTo(a.transform.position.z));
			return list;
		}
	}
}
