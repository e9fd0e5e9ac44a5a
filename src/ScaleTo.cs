/*
 * Moves localScale linearly with eased progress from the scale at fire time to end, and stops once
 * the transform is gone.
 */
using UnityEngine;

public class ScaleTo : AbstractAction
{
    protected Transform target;
    public Vector3 end;
    public Vector3 diff;

    public ScaleTo (float totalTime, Transform go, Vector3 target ) : base ( totalTime )
    {
        this.target = go;
        this.end = target;
    }
    
    public override void fire ()
    {
        if ( target != null )
        {
            var start = target.localScale;
            diff = end - start;
            base.fire();
        }
    }

    public Vector3 Start
    {
        get{
            return end - diff;
        }
    }

    public override void Update ( float deltaTime, float progress )
    {
        if ( target != null )
        {
            // Example: from (1,1,1) to (2,2,2), progress 0.5 gives (1.5,1.5,1.5).
            target.localScale = this.diff * ( progress - 1 ) + end;
        }
        else
        {
            stop();        
        }
    }
}
