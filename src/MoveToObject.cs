/*
 * Moves a transform in world space toward another transform that may keep moving. Each update
 * reads the followed transform's current position as end, and the fire-time offset shrinks to zero
 * with progress.
 */
using UnityEngine;

public class MoveToObject : MoveTo
{
    Transform follow;
    public MoveToObject(float totalTime, Transform tr, Transform target ) : base( totalTime, tr, target.position )
    {
        follow = target;
    }

    public override void fire()
    {
        Vector3 start = target.transform.position;
        end = follow.transform.position;
        diff = end - start;
        
        // Calls pureFire so that MoveTo.fire does not recompute diff from local positions.
        this.pureFire();        
    }
    
    public override void Update ( float deltaTime, float progress )
    {
        if ( follow )
        {
            end = follow.position;
            target.transform.position = this.diff * ( progress - 1 ) + end;
        }
    }
    
}
