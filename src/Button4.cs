/*
 * Collider-backed button driven by ButtonManager, which it registers with on Awake and leaves on
 * OnDestroy. The manager calls cursorDown, cursorMoved and cursorUp with a pointer ray. A press
 * needs the ray to hit the 3D collider, or the 2D collider when there is no 3D one. cursorUp
 * always releases, and it clicks only if the touch was not cancelled and the ray still hits. The
 * manager sorts buttons by Priority, and the transform's local position and scale serve as layout
 * data.
 */
using UnityEngine;
using System;

public class Button4 : ALayoutBehaviour,IComparable<Button4> {
    public event EventHandler<ButtonEventArgs> onClick, onPress, onRelease;
    public Collider col;
    public Collider2D col2D;
    public ButtonState state;
    private int priority = 1;
    public Transform tr;
    public object pocket;
	
	/// <summary>
	/// When true, the manager stops offering a press to later buttons in its sorted list once this
	/// one accepts it.
	/// </summary>
	public bool holdInput = true;
	public Ray touchStart;
	
	/// <summary>
	/// Largest allowed change in ray direction, compared squared, before cursorMoved gives up
	/// focus; infinity never gives it up.
	/// </summary>
	public float minLooseFocusDistance = Mathf.Infinity;
    public int Priority {
        get
        {
            return priority;
        }
        set
        {
            priority = value;
            // Flags the manager so it re-sorts its button list before it next dispatches input.
            ButtonManager.Singelton.Dirty = true;
        }
    }
    // Use this for initialization
    protected virtual void Awake() {
        // Routed through the setter so that registering a new button also marks the manager's
        // order dirty.
        Priority = priority;
        state = ButtonState.idle;
        ButtonManager.Singelton.addButton(this);
        tr = transform;
    }
    void Reset()
    {
        tr = transform;
    }
    protected virtual void OnDestroy()
    {
        ButtonManager.Singelton.removeButton(this);
    }
    public bool Pressed
    {
        get
        {
            return state == ButtonState.pressed;
        }
    }
    protected virtual void Start()
    {
        // Colliders assigned in the inspector take precedence; otherwise the 3D collider is looked
        // up first, and the 2D one only if no 3D collider exists.
        if (col == null && col2D == null)
        {
            col = GetComponent<Collider>();
            if (col == null)
                col2D = GetComponent<Collider2D>();
        }
    }
    void Log(object o)
    {
    }
    public virtual bool cursorDown(ButtonEventArgs args)
    {
        if(rayHit(args.ray))
        {
            state = ButtonState.pressed;
            if (onPress != null)
                onPress(this, args.copyWithPocket(pocket));
			touchStart = args.ray;
            return true;
        }
        return false;
    }
    bool rayHit(Ray r)
    {
        if (col)
        {
            RaycastHit rh;
            var res = col.Raycast(r, out rh, Mathf.Infinity);
            if (res)
            {
                return true;
            }
        }
        else if (col2D)
        {
            // The 2D collider is tested where the ray crosses the plane at the button's z.
            // Example: ray origin z -10, direction z 1 and button z 0 give a factor of 10, so the
            // test point is origin plus ten directions.
            var z = tr.position.z;
            var v = r.origin + r.direction * ((z - r.origin.z) / r.direction.z);
            var res = col2D.OverlapPoint(v);
            return res;
        }
        return false;
    }
    public virtual void cursorUp(ButtonEventArgs args)
    {
        state = ButtonState.idle;
        if (onRelease != null)
            onRelease(this, args.copyWithPocket(pocket));
        if (!args.touchCancel && rayHit(args.ray))
        {
            click(args);
        }
    }
    public virtual bool cursorMoved(ButtonEventArgs args)
    {
        // Example: with minLooseFocusDistance 0.1, a direction change whose squared length is 0.02
        // exceeds 0.01, so this returns false and the manager cancels the press.
        if ((args.ray.direction - touchStart.direction).sqrMagnitude > minLooseFocusDistance*minLooseFocusDistance)
        {
            return false;
        }
        return true;
    }
    public virtual void click(ButtonEventArgs args)
    {
        if (onClick != null) 
            onClick(this, args.copyWithPocket(pocket));
    }
    public int CompareTo(Button4 other)
    {
        // Ascending order, so buttons with lower priority values come first and are offered
        // presses first.
        return priority - other.priority;
    }
    public override LayoutItemData Data
    {
        get
        {
            return new LayoutItemData(tr.localPosition,tr.localScale);
        }
        set
        {
            tr.localPosition = value.Position;
            // Layout size maps to x and y scale; z scale is fixed at 1.
            tr.localScale = new Vector3(value.Size.x, value.Size.y, 1);
        }
    }
}
