using UnityEngine;
using System;

/// <summary>
/// Base for anything ActionManager or ActionSequence runs; stopped is true while the manager does
/// not hold the action.
/// </summary>
public abstract class IAction
{
    public abstract event EventHandler<ActionEventArgs> onFinish;

    public abstract bool stopped { get; set; }

    public abstract void fire();

    public abstract bool IsFinished { get; }

    /// <summary>
    /// Updates the action. This is called from ActionManager. Please do not call here.
    /// </summary>
    /// <param name="deltaTime">Delta time.</param>
    public abstract void UpdateAction( float deltaTime );

    public abstract object Pocket {get;set;}

    /// <summary>
    /// Stops the action.
    /// </summary>
    public abstract void stop();
}
