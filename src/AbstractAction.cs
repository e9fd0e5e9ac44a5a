/*
 * Base for timed tweens. fire restarts time and registers the action with ActionManager when it is
 * not already running. Each tick, UpdateAction advances time, eases time/totalTime according to
 * moveType and passes it to the subclass Update. When time reaches totalTime, it calls Update with
 * 1, marks the action finished and raises onFinish with pocket.
 */
using UnityEngine;
using System;

public class ActionEventArgs : EventArgs
{
    /// <summary>
    /// Caller data handed back through onFinish and the adapters.
    /// </summary>
    public object pocket;
    public ActionEventArgs( object pocket )
    {
        this.pocket = pocket;
    }
}

public abstract class AbstractAction : IAction
{
    public enum MoveType
    {
        Linear = 1,
        Soft = 2,
        EaseIn = 3,
        EaseOut = 4
    }

    /// <summary>
    /// Starts true, so an action never fired reports finished.
    /// </summary>
    bool isFinished = true;
    
    public override event EventHandler<ActionEventArgs> onFinish;

    public override bool stopped { get; set; }

    public MoveType moveType;
    public float time;
    public float totalTime;

    public object pocket;


    public AbstractAction(float totalTime)
    {
        this.totalTime = totalTime;
        this.time = 0f;
        this.moveType = MoveType.Linear;

        // Starts stopped so the first fire registers with the manager. The manager clears the flag
        // on add and sets it again on removal.
        stopped = true;
    }
    public void clearFinishEvent()
    {
        onFinish = null;
    }
    protected void pureFire()
    {
        // Already registered: only restart from zero, so the action is not added twice.
        if ( ! stopped )
        {
            this.time = 0f;
            this.isFinished = false;
        } 
        else
        {
            this.time = 0f;
            isFinished = false;
            ActionManager.SharedInstance.addNewAction( this );
        }
    }

    public override void fire()
    {
        pureFire();
    }
    public float Progress
    {
        get{
            // Example: after 1 second of 2, Progress is 0.5.
            return time / totalTime;
        }
    }

    // returns true if finished!
    public override bool IsFinished
    {
        get
        {
            return isFinished;
        }
    }

    /// <summary>
    /// Stops the action.
    /// </summary>
    public override void stop()
    {
        // Only flags the action: the manager drops it next tick, and onFinish is not raised.
        isFinished = true;
        this.time = totalTime;
    }

    public override void UpdateAction ( float deltaTime )
    {
        time += deltaTime;
        // Any overshoot is absorbed: with totalTime 1, time going from 0.98 to 1.03 ends with
        // Update(…, 1).
        if ( time >= totalTime )
        {
            isFinished = true;
            // Update runs with 1 before onFinish, so listeners see the final state.
            Update( deltaTime, 1f );
            if ( onFinish != null )
                onFinish( this, new ActionEventArgs( pocket ) );
        }
        else
        {
            var t = time / totalTime;
            switch ( moveType )
            {
            case MoveType.Linear :
                this.Update( deltaTime, t );
                break;
            case MoveType.Soft :
                // Smoothstep curve: t 0.25 maps to 0.15625.
                this.Update( deltaTime, t * t * ( 3 - 2 * t ) );
                break;
            case MoveType.EaseIn :
                // Quadratic: t 0.5 maps to 0.25.
                Update( deltaTime, t * t );
                break;
            case MoveType.EaseOut :
                Update( deltaTime, EaseOut01( t ) );
                break;
            }
        }
    }

    /// <summary>
    /// Example: 0.5 maps to 0.75.
    /// </summary>
    public static float EaseOut01 ( float progress )
    {
        var m_t = ( 1 - progress );
        return 1 - m_t * m_t;
    }

    public abstract void Update ( float deltaTime, float progress );

    public override object Pocket
    {
        get{return pocket;}
        set{ pocket = value; }
    }
}
