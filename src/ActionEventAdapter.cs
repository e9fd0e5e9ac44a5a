/// <summary>
/// Forwards each eased update to the OnUpdate delegate with sender, delta, progress and pocket.
/// OnUpdate must be set when the manager ticks it.
/// </summary>
public class ActionEventAdapter : AbstractAction
{
    public delegate void UpdateEvent( object sender, float deltaTime, float progress, object pocket );

    public UpdateEvent OnUpdate;

    public ActionEventAdapter( float totaltime, UpdateEvent listener )
        : base( totaltime )
    {
        OnUpdate = listener;
    }

    public override void Update ( float deltaTime, float progress )
    {
        OnUpdate( this, deltaTime, progress, pocket );
    }
}
