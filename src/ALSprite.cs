/*
 * Lets a sprite take part in the layout tree. On layout it can place itself at a fractional point
 * of the parent's frame and can scale uniformly by the frame scale times its own scale, as chosen
 * by layoutMode.
 */
using UnityEngine;

public class ALSprite : Sprite, ALLayoutable
{
    public Vector2 positionRatio;
    public ALLayoutableTransform.LayoutMode layoutMode;
    public float Z;
    public float scale = 1f;

    public static ALSprite construct ( GameObject go, int sheetIndex, Frame frame )
    {
        var sprite = go.AddComponent<ALSprite>();
        sprite.SheetIndex = sheetIndex;
        sprite.frame = frame;
        return sprite;
    }

    public static ALSprite construct ( int sheetIndex, Frame frame, string name = "sprite" )
    {
        var obj = new GameObject( name );
        var sprite = obj.AddComponent<ALSprite>();
        sprite.SheetIndex = sheetIndex;
        sprite.Frame = frame;
        return sprite;
    }
    public void layout ( ALLayoutArgs args )
    {
        if ( conains( ALLayoutableTransform.LayoutMode.Position ) )
        {
            var frame = args.frame;

            // z drops by 0.001 per level: Z -0.0001 at level 2 gives -0.0021.
            var position = new Vector3(
                frame.x + frame.width * positionRatio.x,
                frame.y + frame.height * positionRatio.y,
                Z - 0.001f * args.level
            );
            
            Tr.localPosition = position;
        }

        if ( conains( ALLayoutableTransform.LayoutMode.AutoScale ) )
        {
            // Example: args.scale 2 with scale 1.5 gives 3 on every axis.
            Tr.localScale = new Vector3( args.scale, args.scale, args.scale ) * scale;
        }
    }
    
    bool conains( ALLayoutableTransform.LayoutMode mode )
    {
        return ! ( 0 == ( (int)mode & (int)layoutMode ) );
    }
    
    public void destroy()
    {
        this.DestroyObj( gameObject );
    }

    /// <summary>
    /// Explicit interface member that returns the Sprite's own Tr.
    /// </summary>
    Transform ALLayoutable.Tr
    {
        get{
            return Tr;
        }
    }
}
