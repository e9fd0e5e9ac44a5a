using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a sheet's frame table and, once a frame after the sprites' updates, draws the sprites
/// queued into it back to front into verts, uv and colors.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Sprite Sheet/Sheet")]
[System.Serializable]
public class SpriteSheet : MonoBehaviour
{
	/// <summary>
	/// Grows to the size asked before the sprites write into it by index.
	/// </summary>
	public class DynamicArray<T> : List<T>
	{
		public void ensureCount(int count)
		{
			while(Count < count)
				Add(default(T));
		}
	}

	public Material material;
	public List<string> keys = new List<string>();
	public List<Frame> frames = new List<Frame>();
	[SerializeField]
	protected int index;
	[SerializeField]
	string path;

	[System.NonSerialized]
	public DynamicArray<Vector3> verts = new DynamicArray<Vector3>();
	[System.NonSerialized]
	public DynamicArray<Vector2> uv = new DynamicArray<Vector2>();
	[System.NonSerialized]
	public DynamicArray<Color> colors = new DynamicArray<Color>();

	Dictionary<string, Frame> frameData;
	List<Sprite> sprites = new List<Sprite>();
	int pictureCount;
	int count;

	public Material Material
	{
		get{
			return material;
		}
	}

	public virtual string Path
	{
		get{
			return path;
		}
		set{
			path = value;
		}
	}

	public virtual int Index
	{
		get{
			return index;
		}
	}

	/// <summary>
	/// Built once from keys and frames, which must be filled before the first use.
	/// </summary>
	public virtual Dictionary<string, Frame> FrameData
	{
		get{
			if(frameData == null)
			{
				frameData = new Dictionary<string, Frame>(keys.Count);
				for(int i = 0; i < keys.Count; i++)
				{
					frameData[keys[i]] = frames[i];
				}
			}
			return frameData;
		}
	}

	/// <summary>
	/// Number of quads filled by the last draw.
	/// </summary>
	public int Count
	{
		get{
			return count;
		}
	}

	public Frame getFrame(string name)
	{
		return FrameData[name];
	}

	protected virtual int takeIndex()
	{
		return SpriteSheetManager.Singelton.addSheet(this);
	}

	protected virtual void removeIndex()
	{
		SpriteSheetManager.Singelton.removeSheet(index);
	}

	void OnEnable()
	{
		index = takeIndex();
	}

	void OnDisable()
	{
		removeIndex();
	}

	public void AddSprite(Sprite sprite, int pictureCount)
	{
		sprites.Add(sprite);
		this.pictureCount += pictureCount;
	}

	void LateUpdate()
	{
		int size = pictureCount * 4;
		verts.ensureCount(size);
		uv.ensureCount(size);
		colors.ensureCount(size);

		sprites.Sort();
		int i = 0;
		for(int j = 0; j < sprites.Count; j++)
		{
			i = sprites[j].draw(verts, uv, colors, i);
		}
		count = i;

		sprites.Clear();
		pictureCount = 0;
	}

	/// <summary>
	/// Pixel position in the sheet (y from the top) to texture coordinates (v from the bottom).
	/// </summary>
	public Vector2 multiplyUv(Vector2 pixel)
	{
		Texture tex = material.mainTexture;
		return new Vector2(pixel.x / tex.width, 1 - pixel.y / tex.height);
	}
}
