/*
 * Moves a transform's local position from where it is at fire time to end, following the eased
 * progress. fire captures the start, so firing again restarts from the current position.
 */
using UnityEngine;

public class MoveTo : AbstractAction
{
    protected Transform target;
    public Vector3 end;
    public Vector3 diff;

    public MoveTo (float totalTime, Transform go, Vector3 target ) : base ( totalTime )
    {
        this.target = go;
        this.end = target;
    }

    public override void fire ()
    {
        if ( target != null )
        {
            var start = target.localPosition;
            diff = end - start;
            base.fire();
        }
    }

    public Vector3 Start
    {
        get{
            // Recovers the fire-time position from end and diff.
            return end - diff;
        }
    }

    public override void Update ( float deltaTime, float progress )
    {
        if ( target == null )
        {
            stop();
        }
        else
        {
            // Progress 0 gives end − diff (the start) and 1 gives end. Halfway from (0,0,0) to
            // (4,0,0) gives (2,0,0).
            target.localPosition = this.diff * ( progress - 1 ) + end;
        }
    }
}
