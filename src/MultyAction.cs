using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On each of its own ticks, calls UpdateAction on every listed action, whatever its own progress.
/// actions must be assigned before the first tick.
/// </summary>
public class MultyAction : AbstractAction
{
    public List<AbstractAction> actions;

    public MultyAction ( float totalTime ) : base ( totalTime )
    {
    }


    public override void Update ( float deltaTime, float progress )
    {
        foreach ( var action in actions )
        {
            action.UpdateAction( deltaTime );
        }
    }
}
