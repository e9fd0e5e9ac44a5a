/*
 * Lazily created singleton that ticks registered actions in FixedUpdate. It drops finished actions
 * and marks them stopped, so a later fire registers them again. Outside play mode, Update destroys
 * its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class ActionManager : MonoBehaviour
{
    [SerializeField]
    static ActionManager sharedInstance;

    List<IAction> actions;

    public static ActionManager SharedInstance
    {
        get 
        {
            // The first access creates the GameObject, the component and its action list.
            if ( sharedInstance == null )
            {
                var go = new GameObject( "Action Manager" );
                sharedInstance = go.AddComponent<ActionManager>();
                sharedInstance.actions = new List<IAction>();
            }
            return sharedInstance;
        }
    }

    public void addNewAction ( IAction aa )
    {
        aa.stopped = false;

        actions.Add( aa );
    }

    void Update ()
    {
        if ( ! Application.isPlaying )
        {
            // flash : use this for editor mode only!
            DestroyImmediate( this.gameObject );
        }
    }

    void FixedUpdate ()
    {
        // Inside FixedUpdate, Unity returns the fixed timestep here.
        var deltaTime = Time.deltaTime;

        for ( int i = 0; i < actions.Count; )
        {
            var aa = actions[ i ];
                
            if ( aa.IsFinished )
            {
                aa.stopped = true;
                // Removes by moving the last action into slot i, which changes order. i stays put,
                // so the moved action is handled in the same tick.
                if ( actions.Count > i + 1 )
                {
                    var last = actions.Last();
                    actions.RemoveAt( actions.Count - 1 );
                    actions[ i ] = last;
                }
                else
                {
                    actions.RemoveAt( actions.Count - 1 );
                }
            }
            else
            {
                // An action that finishes during this call is removed on the next tick.
                aa.UpdateAction( deltaTime );
                i++;
                
            }
        }
    }
}
