/*
 * Moves a transform toward end starting with a given velocity. Each update pushes the position
 * along initialSpeed, weighted by remaining progress. It then scales the remaining offset to end
 * by (1 − progress)/(1 − prevProgress), so the offset reaches zero as progress reaches 1.
 */
using UnityEngine;

public class MoveToWithInitialSpeed : AbstractAction
{
    protected Transform target;
    public Vector3 end;
    Vector3 initialSpeed;
    float prevProgress;
    public MoveToWithInitialSpeed (float totalTime, Transform go, Vector3 target, Vector3 initialSpeed ) : base ( totalTime )
    {
        this.target = go;
        this.end = target;
        this.initialSpeed = initialSpeed;
    }
    public MoveToWithInitialSpeed (float totalTime, GameObject go, Vector3 target, Vector3 initialSpeed ) : this( totalTime, go.transform, target, initialSpeed )
    {
    }

    public override void fire ()
    {
        if ( target != null )
        {
            // Resets the reference progress so the first scaling divides by 1.
            prevProgress = 0;
            base.fire();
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
            // Past 0.999 the denominator would be tiny, so the position snaps to end.
            if ( prevProgress > 0.999f )
            {
                target.localPosition = end;
            }
            else
            {
                var now = target.localPosition;
                // Uses Time.deltaTime, not the deltaTime argument.
                now += initialSpeed * Time.deltaTime * ( 1 - progress );
                // Example: from prevProgress 0.5 to progress 0.75, the offset to end is halved.
                now = end + ( now - end ) * ( 1 - progress ) / ( 1 - prevProgress );

                target.localPosition = now;
            }
            prevProgress = progress;
        }
    }
}
