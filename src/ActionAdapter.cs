/*
 * Forwards each eased update to a listener object, together with itself, the delta time and its
 * pocket.
 */
using UnityEngine;

public class ActionAdapter : AbstractAction
{
    public IActionAdapterListener listener;

    public ActionAdapter( float totaltime, IActionAdapterListener listener )
        : base( totaltime )
    {
        this.listener = listener;
    }

    public override void Update ( float deltaTime, float progress )
    {
        listener.Update( this, deltaTime, progress, pocket );
    }
}
