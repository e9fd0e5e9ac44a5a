/*
 * Stacks children downward from the top of the frame. A list of heights is kept in step with the
 * children through the childAdded and childRemoved handlers. During layout, argForChild moves a
 * running offset down from the frame's top and gives each child a strip of its height times scale.
 * When centering is on and the stack fits, the frame is first trimmed from the top so the stack
 * sits in the middle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Vertical alignment layout.
/// </summary>
public class ALLinearLayout : ALLayout 
{
    /// <summary>
    /// One height per child, in the same order as children.
    /// </summary>
    List<float> heights;

    public float defaultHeight = 1f;

    /// <summary>
    /// Running offset below the frame top, reset to 0 each pass. argForChild changes it, so it must
    /// be called once per child in order.
    /// </summary>
    float y;

    /// <summary>
    /// Index of the most recently added child, used by setLastHeight. Removals do not update it.
    /// </summary>
    int lastIndex;

    [SerializeField]
    bool centerItemsIfPossible;


    public bool CenterItemsIfPossible
    {
        get{ return centerItemsIfPossible; } 
        set{
            if ( centerItemsIfPossible != value )
            {
                centerItemsIfPossible = value;
                Dirty = true;
            }
        }
    }

	public override void init ( Layer layer, ALContext man )
    {
		base.init( layer, man );
        // Assigns the handlers (not +=), replacing any set earlier. Children added before init
        // find no heights list.
        childAdded = newChild;
        childRemoved = removedChild;
        heights = new List<float>();
	}

    void newChild( object sender, HierarchyEventArgs args )
    {
        // A new child starts with defaultHeight.
        heights.Insert( args.index, defaultHeight );
        lastIndex = args.index;
    }

    void removedChild( object sender, HierarchyEventArgs args )
    {
        heights.RemoveAt( args.index );
    }

    public float getHeight( int index )
    {
        return heights[index];
    }

    public void setHeight ( int index, float value )
    {
        heights[index] = value;
    }

    public override void layout ( ALLayoutArgs args )
    {
        args = getLayoutArgs( args );

        y = 0;
        tr.localPosition = new Vector3( 0, 0, 0 );
        if ( centerItemsIfPossible )
        {
            float totalHeight = calculateTotalHeight() * args.scale;

            if ( totalHeight < args.frame.height )
            {
                // Example: frame y=0, height 10, total 6. yMax drops by 2 to 8, so the stack fills
                // 2..8.
                args.frame.yMax -= ( args.frame.height - totalHeight ) * .5f;
            }
        }

        layoutParams = args;

        layoutChildren();

        Dirty = false;
	}

    float calculateTotalHeight()
    {
        float total = 0f;
        for ( int i = 0; i < heights.Count; i++ )
            total += heights[ i ];
        return total;
    }

    protected override ALLayoutArgs argForChild( ALLayoutArgs args, int index )
    {
        // Example at scale 1 with yMax 8: the first child, height 2, gets y 6, spanning 6..8. The
        // next, height 3, gets y 3, spanning 3..6.
        float ratio = heights[index] * args.scale;

        var frame = args.frame;
        y -= ratio;
                    
        float ya = y + frame.yMax;
        
        frame.y = ya;

        frame.height = ratio;

        args.frame = frame;

        return args;
    }

    /// <summary>
    /// Overwrites the height of the child added last.
    /// </summary>
    internal void setLastHeight ( float p )
    {
        heights[lastIndex] = p;
    }
}
