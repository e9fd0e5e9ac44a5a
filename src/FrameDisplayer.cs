/*
 * Abstract base for components that show one sheet frame, placing its local bounds in units around
 * a normalized anchor.
 */
using UnityEngine;

public abstract class FrameDisplayer:MonoBehaviour
{
    [SerializeField]
    protected int sheet;

    [SerializeField]
    protected Frame frame;

    public Vector2 anchor;
		
	public Transform thisTransform;

    public Transform Tr {get {return thisTransform;}}

	public static Rect calculateBounds(Frame frame, Vector2 anchor)
	{
		var size = (frame.topLeft - frame.bottomRight) ;
				size *= 0.01f;
		var pa = frame.anchor*0.01f;
		pa += new Vector2(size.x*anchor.x, size.y*anchor.y);


		// With bottomRight beyond topLeft, size is negative, so negating it yields a positive
		// width and height.
		var bounds = new Rect(pa.x+ size.x*0.5f, pa.y + size.y*0.5f, -size.x , -size.y);

		return bounds;
	}

	public Rect LocalBounds{
		get{

			return calculateBounds(frame, anchor);
		}
	}

	abstract public Color RealColor{
		get; set;
	}
	
	
}
