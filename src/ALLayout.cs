/*
 * Builds a layout tree in which each layout keeps an ordered list of layoutable children. On each
 * layout pass it stores the args it receives as layoutParams and passes each child the args from
 * argForChild, with parent set to itself and level raised by one. Setting Dirty to true puts the
 * layout on the root's dirty list, and the root later calls layoutIfNeeded to lay it out again
 * from its parent's stored args. init must run before children are added or Dirty is set, because
 * it creates the child list and stores the context. The childAdded and childRemoved events report
 * an index, so subclasses can keep per-child data in step with the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public interface ALLayoutable
{
    Transform Tr{get;}
    void layout(ALLayoutArgs args);
    void destroy();
}


public class ALLayout : MonoBehaviour, ALLayoutable, ALHasRect
{
    /// <summary>
    /// Invoked by AddAnimation after each clip is added.
    /// </summary>
    public static Action<AddClipInfo> onClipAdded;
    /// <summary>
    /// Carries the list index at which a child was inserted or removed.
    /// </summary>
    public class HierarchyEventArgs:EventArgs
    {
        public int index;
        public HierarchyEventArgs()
        {
        }
        public HierarchyEventArgs(int index)
        {
            this.index = index;
        }
    }

    public Transform tr;

    /// <summary>
    /// Set in init. The Dirty setter reaches context.root, so marking dirty needs init to have run
    /// first.
    /// </summary>
    protected ALContext context;

    protected List<ALLayoutable> children;

    public ALLayoutArgs layoutParams;

    public int ChildCount
    { 
        get
        {
            return children.Count;
        }
    }



    public ALLayoutable childAt(int index)
    {
        return children[index];
    }




    private bool _dirty;

    /// <summary>
    /// When set, it replaces the incoming args before a layout uses them (see getLayoutArgs).
    /// </summary>
    public Func<ALLayoutArgs,ALLayoutArgs> overrideLayoutArgs;


    /// <summary>
    /// Setting true adds this layout to the root's dirty list, and setting false only clears the
    /// flag. Repeated true adds duplicate entries, but only the first one lays out, because layout
    /// clears the flag.
    /// </summary>
    public bool Dirty
    {
        get{
            return _dirty;
        }
        set
        {
            _dirty = value;
            if ( _dirty )
            {
                context.root.becomeDirty( this );
            }
        }
    }

    public Transform Tr
    {
        get
        {
            return tr;
        }
    }

    /// <summary>
    /// Returns the frame stored by the most recent layout pass.
    /// </summary>
    public Rect getLocalRect()
    {
        return layoutParams.frame;
    }

    /// <summary>
    /// Callback form of getLocalRect: passes the stored frame to the caller's returnRect.
    /// </summary>
    public void getLocalRect( ALLocalRectCallArgs args )
    {
        args.returnRect( new Rect( layoutParams.frame ) );
    }

    public ALContext Context
    {
        get{
            return context;
        }
    }

    /// <summary>
    /// Creates the empty child list, stores the context shared with the root, and caches the
    /// transform.
    /// </summary>
    public virtual void init (Layer layer, ALContext man)
    {
        context = man;
        children = new List<ALLayoutable>();

        tr = transform;
    }

    /// <summary>
    /// Applies any override, stores the args for children and later relayouts, and lays out the
    /// children. It then clears _dirty directly, so nothing is added to the dirty list.
    /// </summary>
    public virtual void layout ( ALLayoutArgs args )
    {
        
        args = getLayoutArgs(  args );

        layoutParams = args;

        layoutChildren();

        _dirty = false;
    }

    /// <summary>
    /// Children inherit this layout's stored args with parent = this and level + 1. Sprites
    /// subtract 0.001 per level from z, so deeper items get lower z.
    /// </summary>
    protected void layoutChildren()
    {
        var args = layoutParams;

        args.parent = this;
        args.level++;

        // The index advances only after a child is laid out. A child whose Tr is null (as Unity
        // reports for destroyed objects) is removed, and the same index is checked again because
        // the list shifted down.
        for ( int i = 0; i < children.Count; )
        {
            if ( children[i].Tr != null )
            {
                children[i].layout( argForChild( args, i ) );
                
                i++;
            }
            else
            {
                removeChildAt(i);
            }
        }
    }

    /// <summary>
    /// Hook for per-child frames; the base gives every child the same args.
    /// </summary>
    protected virtual ALLayoutArgs argForChild( ALLayoutArgs args, int index )
    {
        return args;
    }

    /// <summary>
    /// Instantiates a copy of the prefab component, wraps its transform, parents it under this
    /// layout and appends it.
    /// </summary>
    public ALLayoutableTransform generateLayoutableFromPrefab( Component prefabComponent )
    {
        var component = Instantiate ( prefabComponent );

        var layoutable = ALLayoutableTransform.construct ( component );
            
        addLayoutable( layoutable, layoutable.tr );
        
        return layoutable;
    }

    /// <summary>
    /// Reparents tr when one is given, then inserts and marks dirty. It raises childAdded last,
    /// after the child is in the list, so handlers such as ALLinearLayout's can insert their own
    /// per-child data at the same index.
    /// </summary>
    public void insertLayoutable ( int index, ALLayoutable layoutable, Transform tr = null )
    {
        if( tr )
            tr.parent = this.tr;
        
        children.Insert( index, layoutable );

        Dirty = true;

        if( childAdded != null )
        {
            childAdded(this, new HierarchyEventArgs(index));
        }
    }

    /// <summary>
    /// Appends at the end by inserting at the current count.
    /// </summary>
    public void addLayoutable ( ALLayoutable layoutable, Transform tr = null )
    {
        insertLayoutable (children.Count, layoutable, tr);
    }

    public ALLayoutableTransform generateLayoutable( Component mainObject, Transform tr = null )
    {
        var layoutable = ALLayoutableTransform.construct ( mainObject, tr );
            
        addLayoutable( layoutable, layoutable.tr );

        return layoutable;
    }

    /// <summary>
    /// Lays out again from the parent's own stored args, adjusting parent and level as
    /// layoutChildren does, but without the parent's argForChild. When the stored args have no
    /// parent, it returns and the dirty flag stays set.
    /// </summary>
    private void layout()
    {
        if ( layoutParams.parent == null )
        {
            return;
        }
        ALLayoutArgs args = layoutParams.parent.layoutParams;
            
        args.parent = layoutParams.parent;
        args.level++;
        layout (args);
    }

    /// <summary>
    /// Raised after a child is inserted or removed, with its index.
    /// </summary>
    public EventHandler<HierarchyEventArgs> childAdded;
    public EventHandler<HierarchyEventArgs> childRemoved;


    /// <summary>
    /// Returns the override's result when one is set, otherwise args unchanged.
    /// </summary>
    protected ALLayoutArgs getLayoutArgs(ALLayoutArgs args)
    {
        if ( overrideLayoutArgs != null )
        {
            return overrideLayoutArgs( args );
        }
        return args;
    }

    /// <summary>
    /// Creates the sprite on a new GameObject and appends it as a child.
    /// </summary>
    public ALSprite generateSprite( int sheetIndex, Frame frame, string name )
    {
        var sprite = ALSprite.construct( sheetIndex, frame, name );

        addLayoutable( sprite, sprite.Tr );

        return sprite;
    }
	

    public class AddClipInfo
    {
        public Animation target;
        public AnimationClip clip;
        public AddClipInfo( Animation target, AnimationClip clip )
        {
            this.clip = clip;
            this.target = target;
        }
    }

    /// <summary>
    /// The new child gets this layout's context (and a null layer), so its own Dirty reaches the
    /// same root.
    /// </summary>
    public T insertChild<T>( int index, string name = "item" ) where T : ALLayout
    {
        T t = new GameObject( name ).AddComponent<T>();

        t.init( null, context );

        insertLayoutable( index, t, t.tr );

        return t;
    }
    public T generateChild<T> ( string name = "item" ) where T : ALLayout
    {
        return insertChild<T>( children.Count, name );
    }

    /// <summary>
    /// Only takes the child out of the list and raises childRemoved; it neither destroys nor
    /// reparents the object.
    /// </summary>
    public ALLayoutable removeChildAt ( int index )
    {
        var child = children[index];

        children.RemoveAt( index );

        if ( childRemoved != null )
        {
            childRemoved(this, new HierarchyEventArgs(index));
        }

        return child;
    }

    /// <summary>
    /// Called by the root for each dirty-list entry; does nothing once the flag is cleared.
    /// </summary>
    internal void layoutIfNeeded ()
    {
        if ( _dirty )
        {
            layout();
        }
    }

    public void destroy ()
    {
	    this.DestroyObj ( gameObject );
    }

    /// <summary>
    /// Adds an animation to object's clip area and returns the name of clip.
    /// <para />onClipAdded is called after animation clip is added.
    /// </summary>
    /// <returns>The animation.</returns>
    /// <param name="target">Target.</param>
    /// <param name="clip">Clip.</param>
    public static string AddAnimation( Animation target, AnimationClip clip )
    {
	    target.AddClip (clip, clip.name);
        if ( onClipAdded != null )
        {
            onClipAdded( new AddClipInfo( target, clip ) );
        }
        return clip.name;
    }
}
