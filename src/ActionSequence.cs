/*
 * Runs a list of actions one after another. It hooks each action's onFinish before firing it, and
 * that handler unhooks, advances next and starts the following action. After the last action it
 * raises onFinish. Finishing does not reset next, so running again needs reset, which also clears
 * the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ActionSequence
{
    public event EventHandler<EventArgs> onFinish;

    public List<IAction> sequence = new List<IAction>();
    int next;
    public object pocket;
    bool isRunning;

    public void fire()
    {
        // Firing while running is ignored.
        if ( ! IsRunning )
        {
            isRunning = true;
            startAction();
        }
    }

    public bool IsRunning
    {
        get{
            return isRunning;
        }
    }

    void startAction()
    {
        int i = next;

        if ( i >= sequence.Count )
        {
            isRunning = false;
            // finished
            if ( onFinish != null )
                onFinish( this, new EventArgs() );

            return;
        }

        var ac = sequence[ i ];

        // start action
        // listen when finish
        ac.onFinish += action_onFinish;
        
        // An ImmediateCall raises onFinish inside fire, so runs of them advance synchronously
        // through nested calls.
        ac.fire();
    }

    void action_onFinish ( object sender, EventArgs e )
    {
        // The sender is expected to be the IAction that finished.
        var ac = (IAction)sender;

        ac.onFinish -= action_onFinish;
        next++;

        startAction();
    }

    public void reset()
    {
        next = 0;
        sequence.Clear();
    }

    public void stop()
    {
        isRunning = false;

        if ( next < sequence.Count )
        {                    
            var ac = sequence[ next ];

            // erase listeners
            if ( ! ac.IsFinished )
            {
                // stop does not raise onFinish. Unhooking keeps this action from advancing the
                // sequence if it is fired later.
                ac.stop();

                ac.onFinish -= action_onFinish;
            }
                    
        }
    }
}
