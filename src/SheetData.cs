/*
 * Holds sheet material and plist names with index counters; Shared loads it from Resources on
 * first access.
 */
using UnityEngine;

public class SheetData:MonoBehaviour{

	public string[] materials;
	public string[] plists;

	public int nextIndex;
	public int  sheetCount;
	SheetData shared;

	public SheetData Shared{
		get{if(shared==null) shared = (SheetData)Resources.Load("SpriteSheet/sheetsInfo", typeof(SheetData));
			return shared;}}
}
