/*
 * Lets any Transform take part in the layout tree. On layout it can place the transform at a
 * fractional point of the parent's frame and can scale it by the frame's scale times its own
 * factors, as chosen by the LayoutMode flags. With layoutMode None, the transform is left
 * untouched.
 */
using UnityEngine;

public class ALLayoutableTransform:MonoBehaviour,ALLayoutable
{
    /// <summary>
    /// Flags combine: Position | AutoScale does both.
    /// </summary>
    [System.Flags]
    public enum LayoutMode
    {
        None    = 0,
        Position= 1,
        AutoScale = 2,
    }

    public LayoutMode layoutMode;
    public Transform tr;
    public Vector2 positionRatio;
    public Component mainComponent;
    public float z;

    public Vector2 scale = new Vector2( 1f, 1f );

    /// <summary>
    /// Uses mainComponent's own transform when tr is omitted, and adds the wrapper to that
    /// transform's GameObject.
    /// </summary>
    public static ALLayoutableTransform construct ( Component mainComponent, Transform tr = null )
    {
        if ( tr == null )
            tr = mainComponent.transform;

        var layoutable = construct ( tr );

        layoutable.mainComponent = mainComponent;

        return layoutable;
    }

    public static ALLayoutableTransform construct ( Transform tr )
    {
        var layoutable = tr.gameObject.AddComponent<ALLayoutableTransform>();
        layoutable.tr = tr;
        
        return layoutable;            
    }

    /// <summary>
    /// Casts mainComponent, which throws an InvalidCastException if it holds another component
    /// type.
    /// </summary>
    public TextMesh TextMesh
    {
        get{
            return (TextMesh)mainComponent;
        }
    }

    public ToonBoomAnimation TBAnimation
    {
        get{ 
            return (ToonBoomAnimation)mainComponent;
        }
    }

    public Transform Tr
    {
        get{
            return tr;
        }
    }

    public void destroy()
    {
        this.DestroyObj( gameObject );        
    }

    public void layout ( ALLayoutArgs args )
    {
        if ( conains( LayoutMode.Position ) )
        {
        var frame = args.frame;

        // With frame x=0, y=0, w=4, h=2 and positionRatio (0.5,0.5), the position is (2,1). z
        // drops by 0.001 per level, so z 0 at level 3 gives -0.003.
        var position = new Vector3(
                frame.x + frame.width * positionRatio.x,
                frame.y + frame.height * positionRatio.y,
                
        z - 0.001f * args.level
                
                );

        tr.localPosition = position;
        }

        if ( conains( LayoutMode.AutoScale ) )
        {
            // The z scale reuses scale.x, since scale has no z component.
            tr.localScale = new Vector3( args.scale * scale.x, args.scale * scale.y, args.scale * scale.x );
        }
    }

    bool conains( LayoutMode mode )
    {
        // True when any bit of mode is also set in layoutMode.
        return ! ( 0 == ( (int)mode & (int)layoutMode ) );
    }
}
