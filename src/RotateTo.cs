/*
 * Moves localEulerAngles linearly from the fire-time angles to end, per component. Going from 350
 * to 10 turns back through 340 degrees rather than forward 20.
 */
using UnityEngine;

public class RotateTo : AbstractAction
{
    protected Transform target;
    public Vector3 end;
    public Vector3 diff;

    public Transform transform
    {
        get{
            return target.transform;
        }
    }

    public RotateTo (float totalTime, Transform go, Vector3 target ) : base ( totalTime )
    {
        this.target = go;
        this.end = target;
    }

    public override void fire ()
    {
        var start = target.localEulerAngles;
        diff = end - start;
        base.fire();
    }

    public Vector3 Start
    {
        get{
            return end - diff;
        }
    }

    public override void Update ( float deltaTime, float progress )
    {
        // Progress 0 gives the fire-time angles and 1 gives end.
        target.localEulerAngles = this.diff * ( progress - 1 ) + end;
    }
}
