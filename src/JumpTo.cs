/*
 * Moves a transform's local position from where it is at fire time to target along a curve bent by
 * gravity. The path is computed from remaining time, and fire does nothing if the transform is
 * null.
 */
using UnityEngine;

public class JumpTo : AbstractAction
{
    Vector3 gravity;
    Transform go;
    Vector3 target;
    Vector3 endSpeed;
    public JumpTo( float totalTime, Transform go, Vector3 target, Vector3 gravity ) : base( totalTime )
    {
        this.gravity = gravity;
        this.go = go;
        this.target = target;
    }

    /// <summary>
    /// Defaults gravity to Physics.gravity.
    /// </summary>
    public JumpTo( float totalTime, Transform go, Vector3 target ) : this(totalTime, go, target, Physics.gravity)
    {
        
    }

    public override void fire ()
    {
        if ( go != null )
        {
            var start = go.localPosition;
            var diff = start - target;
            // Chosen so that at remaining time T the formula returns start: target + T²g +
            // T(diff/T − Tg) = target + diff.
            endSpeed = diff / totalTime - totalTime * gravity;
            base.fire();
        }
    }

    public override void Update ( float deltaTime, float progress )
    {
        if ( go == null )
        {
            stop();
        }
        else
        {
            // Remaining time: totalTime at progress 0, zero at the end, where the position equals
            // target.
            float t = ( 1 - progress ) * totalTime;
            var position = target + t * t * gravity + t * endSpeed;
            
            go.localPosition = position;
        }
    }
}
