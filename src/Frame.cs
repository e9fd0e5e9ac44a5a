/*
 * Describes one sprite's rectangle in a sheet texture, in pixels with y growing downward from the
 * top, plus an anchor offset and the untrimmed size. A frame can be built from a SpriteAttribute,
 * turned into a UnityEngine.Sprite at 100 pixels per unit, and measured in units by scaling pixels
 * by 0.01. SFrame is a struct copy that leaves out originalSize.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Frame
{
    public Vector2 topLeft;

    public Vector2 bottomRight;

    public Vector2 anchor;

    public Vector2 originalSize;

    public Frame() { }

    public Frame( Frame f)
    {
        if (f != null)
        {
            this.topLeft = f.topLeft;
            this.bottomRight = f.bottomRight;
            this.anchor = f.anchor;
            this.originalSize = f.originalSize;
        }
    }

	public Frame( SpriteAttribute at )
	{
		topLeft = new Vector2( at.xPos, at.yPos );
		bottomRight = new Vector2( at.xPos + at.width, at.yPos + at.height );
		anchor = new Vector2( at.offsetX, at.offsetY );
		originalSize = new Vector2( at.originalWidth, at.originalHeight );
	}

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

	public UnityEngine.Sprite generateUnitySprite(SpriteSheet sheet)
	{
		Frame k = this;
		
		Vector2 size = k.bottomRight - k.topLeft;
		
		int height = sheet.material.mainTexture.height;

		// The pivot is normalized: a zero anchor gives the center (0.5, 0.5), and an anchor of
		// (10, 0) on a 40-pixel-wide frame gives x = 0.25.
		var anchor = -k.anchor;
		anchor.x/=size.x;
		anchor.y/=size.y;
		anchor+=new Vector2(0.5f,0.5f);
		var s = UnityEngine.Sprite.Create( (Texture2D)sheet.material.mainTexture,
		                          new Rect(k.topLeft.x, height-k.topLeft.y-size.y,  size.x, size.y),
		                          anchor,100f,0, SpriteMeshType.FullRect) ;
		
		return s;
	}

	public Rect boundsRelativeToRealCenter
	{
		get{
			Vector2 center = (topLeft + bottomRight) * .5f;
			center+=anchor;

			var tl = topLeft - center;
			var br = bottomRight -center;
			tl*=0.01f;
			br*=0.01f;

			var rect = new Rect(tl.x, tl.y, br.x- tl.x, br.y- tl.y);
			return rect;
		}
	}

	public Vector2 size
	{
		get{
			Vector2 s = topLeft -bottomRight;
			return s*-0.01f;
		}
	}

	public void shrinkBy(float p)
	{
		topLeft+= new Vector2(p,p);
		bottomRight+= new Vector2(-p,-p);
	}

	public static bool operator !=(Frame l , Frame r ){
		
		if(object.Equals(l, null))
			return !object.Equals(r, null);
		if(object.Equals(r, null))
			return !object.Equals(l, null);
		// Only the corners are compared, so anchor and originalSize are ignored, and two nulls
		// count as equal.
		return l.topLeft != r.topLeft || l.bottomRight != r.bottomRight;
		
	}
	

	public static bool operator ==(Frame l , Frame r )
	{ return ! ( l!=r );
	}

}

public struct SFrame
{
    public Vector2 topLeft;

    public Vector2 bottomRight;

    public Vector2 anchor;

    public SFrame(Frame f)
    {
        this.topLeft = f.topLeft;
        this.bottomRight = f.bottomRight;
        this.anchor = f.anchor;
    }
}
