/*
 * Turns one rectangle of a sprite sheet into a textured quad, as a component that also runs in the
 * editor. Each Update records world z and passes the sprite and its PictureCount to its sheet.
 * draw then writes four vertices, UVs and colors at slot index*4 of shared arrays and returns the
 * next slot index. The SheetIndex setter creates the frame object that the Frame setter fills in
 * place, so every construct helper sets SheetIndex first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
[System.Serializable]
[AddComponentMenu("Sprite Sheet/Sprite")]
[ExecuteInEditMode]
public class Sprite : FrameDisplayer,ISelectableSceneObject,IComparable<Sprite> 
{
    [SerializeField]
    public BoxCollider thisCollider;
    /// <summary>
    /// Corners captured by the first draw while fixed; null means recompute, which the Fixed setter
    /// forces.
    /// </summary>
    protected Vector3[] fixedPoints;
    [SerializeField]
    bool isfixed;
    public float z;
    /// <summary>
    /// Stored at half strength and doubled by RealColor, so this default of 0.5 per channel reads
    /// back as opaque white.
    /// </summary>
    public Color color = new Color(0.5f,.5f,.5f,.5f);

    /// <summary>
    /// With a 200x100 frame and size (100,100) the factors are (0.5,1). keepRatio applies the
    /// smaller, 0.5, to all three axes so the whole frame fits; otherwise x and y stretch
    /// separately and z stays 1.
    /// </summary>
    public void fitInto(Vector2 size, bool keepRatio = true)
    {
        Vector2 v = this.Frame.size;
        Vector2 value = new Vector2(size.x / v.x, size.y / v.y);

        if (keepRatio)
        {
            float min = Mathf.Min(value.x, value.y);
            thisTransform.localScale = new Vector3(min, min, min);
        }
        else
        {
            thisTransform.localScale = new Vector3(value.x, value.y, 1);
        }


    }
    
    public override Color RealColor 
    { 
        get 
        {
            var a = color;
            return new Color(a.r * 2,a.g*2,a.b*2,a.a*2);
        } 
        set 
        {
            color = new Color(value.r / 2, value.g / 2, value.b / 2, value.a / 2);
        }
    }
    public void log(object o)
    {
        Debug.Log(o);
    }
    /// <summary>
    /// Setting either value drops the captured corners, so the next fixed draw recaptures them.
    /// </summary>
    public bool Fixed
    {
        get { return isfixed; }
        set 
        {
            isfixed = value;
            fixedPoints = null;
        }
    }
    /// <summary>
    /// thisCollider must already exist, as addCollider ensures; the box is centered at local z 0.
    /// </summary>
    public void resizeCollider(float sizeZ = .1f)
    {
            Rect rect = LocalBounds;
            Vector2 cent = rect.center;
            thisCollider.size = new Vector3(rect.width, rect.height, sizeZ);
            thisCollider.center = new Vector3(cent.x, cent.y, 0);
    }
    public void setSheetWithIndex(int index)
    {
        SheetIndex = index;
    }
    public BoxCollider Collider
    {
        get
        {
            return thisCollider;
        }
    }
    public void addCollider(float sizeZ = .1f)
    {
        thisCollider = this.gameObject.AddComponent<BoxCollider>();
        this.resizeCollider(sizeZ);
    }
    /// <summary>
    /// The returned collider is not kept in thisCollider, so removeCollider leaves it in place.
    /// </summary>
    public BoxCollider2D addCollider2D()
    {
        var b2d = this.gameObject.AddComponent<BoxCollider2D>();
        var lb = LocalBounds;
        var cent = lb.center;
        b2d.size = new Vector2(lb.width,lb.height);
        b2d.offset = new Vector2(cent.x, cent.y);
        return b2d;

    }
    internal SphereCollider addSphereCollider()
    {
        var sc = this.gameObject.AddComponent<SphereCollider>();
        sc.radius = LocalBounds.width * .5f;
        return sc;
    }
    public void removeCollider()
    {
        this.DestroyObj(thisCollider);
        thisCollider = null;
    }
	/// <summary>
	/// Looked up in OriginalSheet, which for indices of 10000 and above comes from
	/// getOriginalSheet; an unknown name leaves the frame unchanged.
	/// </summary>
	public void setFrameName(string name)
	{
        Frame frame;
        var hasF = OriginalSheet.FrameData.TryGetValue(name, out frame);
        if (hasF)
        {
            this.Frame = frame;
        }
	}
	public Frame Frame
	{
		get{
			return frame;
		}
		// Copies only anchor and the two corners into the existing frame object, so frame must
		// already exist and later edits to value do not reach this sprite.
		set {
			frame.anchor = value.anchor;
			frame.bottomRight = value.bottomRight;
			frame.topLeft = value.topLeft;
		}
	}
	protected SpriteSheet OriginalSheet{
		get{
			if (sheet >= 10000) {
				return SpriteSheetManager.Singelton.getOriginalSheet (sheet);
			} else {
				return Sheet;
			}
		}
	}
	public SpriteSheet Sheet{
		get{
			return SpriteSheetManager.Singelton.getSheet (sheet);
		}
	}
	public int SheetIndex
	{
		get{
			return sheet;
		}
		// On first use also creates a blank frame, resets fixed state and caches transform for
		// draw.
		set{
			sheet = value;
			if(frame == null)
			{
				frame = new Frame();
				Fixed = false;

			}
			if(thisTransform == null)
			{
				thisTransform = transform;
			}
		}
	}
    public void duplicated()
    {
    }
    public virtual int PictureCount 
    {
        get{
            return 1;
        }
    }
	public void Update(){
        z = thisTransform.position.z;
		Sheet.AddSprite (this,PictureCount);
	}
	protected void multiply(ref Vector2 a, ref Vector3 b)
	{
		a.x*=b.x;
		a.y*=b.y;
	}
	/// <summary>
	/// Compares the quaternion's x, y and z components rather than an angle, so near-zero rotation
	/// takes the cheaper translate-and-scale path.
	/// </summary>
	bool insideRotLimit(){
        float rotLimit = .005f;
		var rot = this.thisTransform.rotation;
		return Mathf.Abs(rot.x) < rotLimit && Mathf.Abs(rot.y) < rotLimit && Mathf.Abs(rot.z) < rotLimit;
	}
	protected void bltrg(Vector2 topLeft,Vector2 bottomRight, out Vector2 bl,out Vector2 trg)
	{
		bltrg (topLeft,bottomRight,this.frame, this.anchor,out bl,out trg);

	}
	/// <summary>
	/// diff = topLeft - bottomRight and h is half of it, so the corners sit at f.anchor ± h,
	/// shifted by diff scaled per axis by anchor. With diff (-40,-40) and anchor (0,0), trg =
	/// f.anchor - (20,20) and bl = f.anchor + (20,20); anchor (0.5,0.5) moves both by (-20,-20).
	/// </summary>
	public static void bltrg(Vector2 topLeft,Vector2 bottomRight,Frame frame, Vector2 anchor, out Vector2 bl,out Vector2 trg)
	{
		var f = frame;
		var diff = topLeft-bottomRight;
		var h = diff*.5f;
		var center = new Vector2(diff.x * anchor.x, diff.y * anchor.y);
		trg = h + f.anchor + center;
		bl = -h + f.anchor + center;

	}
    /// <summary>
    /// Fills slots index*4 to index*4+3 and returns index+1. Corners from bltrg are in frame units
    /// scaled by 0.01, so 100 frame units make one world unit; UVs go through Sheet.multiplyUv.
    /// </summary>
    protected int drawi(SpriteSheet.DynamicArray<Vector3> verts, SpriteSheet.DynamicArray<Vector2> uv, SpriteSheet.DynamicArray<Color> colors,  int index)
    { 
		Frame f = frame;
		var topLeft = f.topLeft;
		var bottomRight = f.bottomRight;
		Vector2 trg,bl;
		bltrg (topLeft,bottomRight,out bl,out trg);

        topLeft = Sheet.multiplyUv(topLeft);
		bottomRight = Sheet.multiplyUv(bottomRight);
        int i4 = index * 4;
		
		// Below the limit rotation is ignored: corners are only scaled by lossyScale and offset by
		// position, skipping the matrix.
		if (insideRotLimit ()) {

			var scale = thisTransform.lossyScale;
			var pos = thisTransform.position;
			multiply (ref trg, ref scale);
			multiply (ref bl, ref scale);


			verts [i4 + 2] = new Vector3 (bl.x, trg.y, 0) * 0.01f + pos;
			verts [i4 + 1] = new Vector3 (bl.x, bl.y, 0) * 0.01f + pos;
			verts [i4 + 3] = new Vector3 (trg.x, trg.y, 0) * 0.01f + pos;
			verts [i4] = new Vector3 (trg.x, bl.y, 0) * 0.01f + pos;

			var clCopy = color;
			colors [i4] = color;
			colors [i4 + 1] = color;
			colors [i4 + 2] = color;
			colors [i4 + 3] = clCopy;

		} else {

			colors [i4] = color;
			colors [i4 + 1] = color;
			colors [i4 + 2] = color;
			colors [i4 + 3] = color;

			var ltwm = thisTransform.localToWorldMatrix;
			verts[i4+3] = ltwm.MultiplyPoint3x4(new Vector3(trg.x, trg.y,0) * .01f);
			verts[i4+2] = ltwm.MultiplyPoint3x4(new Vector3(bl.x, trg.y,0) * .01f);
			verts[i4+1] = ltwm.MultiplyPoint3x4(new Vector3(bl.x, bl.y,0) * .01f);
			verts[i4] = ltwm.MultiplyPoint3x4(new Vector3(trg.x, bl.y,0) * .01f);
		}

		fillUvs (uv, i4, topLeft, bottomRight);
		return index + 1;
    }
	/// <summary>
	/// This corner order must stay in step with the vertex order in drawi, since slot i4+k of uv
	/// and verts describe the same corner.
	/// </summary>
	protected void fillUvs(IList<Vector2> uv, int i4, Vector2 topLeft, Vector2 bottomRight)
	{
		uv[i4++] = new Vector2(topLeft.x, topLeft.y);
		uv[i4++] = new Vector2(bottomRight.x, topLeft.y);
		uv[i4++] = new Vector2(bottomRight.x, bottomRight.y);
		uv[i4] = new Vector2(topLeft.x, bottomRight.y);
	}
    public virtual int draw(SpriteSheet.DynamicArray<Vector3> verts, SpriteSheet.DynamicArray<Vector2> uv, SpriteSheet.DynamicArray<Color> colors, int index)
    {
        // A destroyed component compares equal to null in Unity; it still advances the index by
        // PictureCount so later sprites keep their slots.
        if (this == null)
        {
            return index + PictureCount;
        }
        // Fixed draws reuse the captured corners but still refresh colors and UVs, so frame and
        // color changes show while transform changes do not.
        if (isfixed)
        {
            int i4 = index * 4;
			if(fixedPoints == null)
			{

				drawi(verts,uv,colors, index);
				fixedPoints = new Vector3[4]{
					verts[   i4],
					verts[i4+1],
					verts[i4+2],
					verts[i4+3]
				};
			} else
			{
				Frame f = Frame;
				verts[   i4] = fixedPoints[0];
				verts[i4+1] = fixedPoints[1];
				verts[i4+2] = fixedPoints[2];
				verts[i4+3] = fixedPoints[3];

				var clCopy = color;
				colors[i4] = color;
				colors[i4+1] = color;
				colors[i4+2] = color;
				colors[i4+3] = clCopy;

				Vector2 topLeft = f.topLeft;
				Vector2 bottomRight = f.bottomRight;
				topLeft = Sheet.multiplyUv(topLeft);
				bottomRight = Sheet.multiplyUv(bottomRight);

				fillUvs(uv, i4, topLeft, bottomRight);
			}
            return index+1;
        } else
        {
            return drawi(verts, uv, colors, index);
        }
    }
	protected void updateFixedPoints(int i4, IList<Vector3> verts)
	{
		fixedPoints[0] = verts[   i4];
		fixedPoints[1] = verts[i4+1];
		fixedPoints[2] = verts[i4+2];
		fixedPoints[3] = verts[i4+3];
	}
    #region IComparable implementation

    /// <summary>
    /// A higher z sorts first.
    /// </summary>
    public int CompareTo (Sprite other)
    {
        return other.z.CompareTo(z);
    }

    #endregion
    /// <summary>
    /// Stores the caller's Frame object itself instead of copying into the sprite's own, as the
    /// Frame setter does.
    /// </summary>
    public static Sprite construct(GameObject go, int sheetIndex, Frame frame)
    {
        Sprite sp = go.AddComponent<Sprite>();
        sp.SheetIndex = sheetIndex;
        sp.frame = frame;
        return sp;
    }


    public static Sprite construct(GameObject go, int sheetIndex, string frameName)
    {
        Sprite sp = go.AddComponent<Sprite>();
        sp.SheetIndex = sheetIndex;
        sp.setFrameName(frameName);
        return sp;
    }
    public static Sprite construct(int sheetIndex, Frame frame, string name = "sprite")
    {
        GameObject go = new GameObject(name);
        Sprite sp = go.AddComponent<Sprite>();
        sp.SheetIndex = sheetIndex;
        sp.Frame = frame;
        return sp;
    }
    public static Sprite construct(int sheetIndex, string frameName, string name = "sprite")
    {
        GameObject go = new GameObject(name);
        Sprite sp = go.AddComponent<Sprite>();
        sp.SheetIndex = sheetIndex;
        sp.setFrameName(frameName);
        return sp;
    }
    /// <summary>
    /// Counts as a hit only inside LocalBounds and on a texel with alpha of at least .001. The
    /// local point becomes a fraction of the rect with y flipped, then is interpolated between the
    /// frame corners. A point a quarter across and a quarter up gives 0.25 and 0.75.
    /// </summary>
    public SelectableObjectRayHit rayCast(Ray ray)
    {

        if (frame == null)
        {
            return new SelectableObjectRayHit(false,0);
        }

        Texture2D tex = (Texture2D)Sheet.material.mainTexture;
        if (tex == null)
        {
            return new SelectableObjectRayHit(false, 0);
        }

        var pos = Tr.localZPanelOffset(ray);
        var rect = LocalBounds;
        if (!rect.Contains(pos))
        {
            return new SelectableObjectRayHit(false, 0);
        }

        pos.x -= rect.xMin;
        pos.y -= rect.yMin;

        var xPcent = pos.x / rect.width;
        var yPcent = 1 - pos.y / rect.height;

        var difFrame = frame.bottomRight - frame.topLeft;
        var posFrame = frame.topLeft + new Vector2(difFrame.x * xPcent, difFrame.y * yPcent);

        // Frame pixels to texture coordinates, as drawi takes them.
        posFrame = Sheet.multiplyUv(posFrame);
        
        // If sampling throws, the exception is swallowed and the ray counts as a hit.
        try{
            var col = tex.GetPixelBilinear(posFrame.x, posFrame.y);
            Debug.Log(col);
            if (col.a < .001f) 
            { 
                return new SelectableObjectRayHit(false,0);
            }
        } catch 
        {
        }
        
        // Distance runs from the ray origin to the transform position, not to the hit point.
        return new SelectableObjectRayHit(true, (ray.origin - Tr.position).magnitude);

    }

    /// <summary>
    /// Only position is copied to the new object, not rotation or scale; returns null when the
    /// sheet or frame is missing.
    /// </summary>
    public SpriteRenderer generateUnitySprite()
    {
        var sds = Sheet;
        if (sds && frame != null)
        {

            GameObject go = new GameObject("sprite renderer");

            SpriteRenderer vr = go.AddComponent<SpriteRenderer>();
                UnityEngine.Sprite sprite = frame.generateUnitySprite(sds);
                vr.sprite = sprite;
                vr.transform.position = Tr.position;

            return vr;

        }
        return null;
    }
 
}
