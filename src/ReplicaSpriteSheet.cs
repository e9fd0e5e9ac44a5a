/*
 * Sheet that reuses the path and frame data of the manager's sheet at originalIndex, registering
 * with the manager as a replica instead of taking its own slot.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("Sprite Sheet/Replica Sheet")]
[System.Serializable]
public class ReplicaSpriteSheet : SpriteSheet
{
	protected override int takeIndex ()
	{
		return SpriteSheetManager.Singelton.addReplicaSheet(this);
	}

	protected override void removeIndex ()
	{
		SpriteSheetManager.Singelton.removeReplicaSheet(index);
	}

	public override string Path {
		get {
			return SpriteSheetManager.Singelton.sheets[originalIndex].Path;
		}
		set {
		
		}
	}
	public int originalIndex = 0;

	public override int Index {
		get {
			// An originalIndex of 2 and an index of 5 give 30005, and ToString recovers 5 with
			// modulo 10000.
			return (originalIndex+1)*10000 + index;
		}
	}

	public override Dictionary<string, Frame> FrameData {
		get {
			return SpriteSheetManager.Singelton.sheets[originalIndex].FrameData;
        }
	}

	public override string ToString()
	{
		int i = Path.LastIndexOf('/');
		string s = Path;
		if(i>=0)
			s = Path.Substring(i+1);

		return "Replica "+Index%10000+" "+s;
	}
}
