using UnityEngine;

public class ChangeColorTo : AbstractAction
{
    Color start;
    Color target;
    Transform go;
    bool traversal;
    /// <summary>
    /// Initializes a new instance of the <see cref="ChangeColorTo"/> class.
    /// </summary>
    /// <param name="go">GameObject whose renderer is affected by this action.</param>
    /// <param name="startColor">Start color.</param>
    /// <param name="targetColor">Target color.</param>
    /// <param name="totalTime">Total time.</param>
    public ChangeColorTo( Transform go, Color startColor, Color targetColor, float totalTime, bool traversal = false )
        : base( totalTime )
    {
        this.go = go;
        // The start color is applied here rather than in fire, so the object changes as soon as
        // the action is created.
        go.ChangeColor( startColor, false );
        target = targetColor;
        start = startColor;

        this.traversal = traversal;
    }

    public override void Update ( float deltaTime, float progress )
    {
        // A destroyed transform is skipped, and the action still runs to its end.
        if(  go )
        {
            
            go.ChangeColor( Color.Lerp(start, target, progress ), traversal );        
        }
    }
}
