/*
 * Zero-length action: fire raises onFinish with Pocket at once and never registers with
 * ActionManager. It always reports stopped and finished, so a sequence passes it synchronously.
 */
using UnityEngine;
using System;

public class ImmediateCall : IAction
{
    public override event EventHandler<ActionEventArgs> onFinish;
    
    public override void fire()
    {
        if ( onFinish != null )
            onFinish( this, new ActionEventArgs( Pocket ) );
    }
    public override bool stopped
    {
        get{
            return true;
        }
        set{
        }
    }
    public override object Pocket { get; set; }
    public override void stop()
    {
    }
    public override bool IsFinished{
        get{
            return true;
        }
    }
    public override void UpdateAction ( float deltaTime )
    {
    }
}
