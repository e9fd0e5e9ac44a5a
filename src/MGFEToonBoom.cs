/*
 * Effect part that plays an animation through ITBAnimation after a delay run by a WaitSec action.
 * The interface reference is serialized as a UnityEngine.Object and cast back when read. While the
 * delay is pending, the part counts as visible. Afterward it stays visible while the animation is
 * visible and has a current state.
 */
using UnityEngine;

public class MGFEToonBoom : MGFEComponent {
    [Evlalio.EditorPlus.Editable]
    public ITBAnimation anim
    {
        get
        {
            if(_anim == null)
            {
                return null;
            }
            else
            return (ITBAnimation)_anim;
        }
        set
        {
            // Assigning a value that is not a UnityEngine.Object throws an invalid cast.
            _anim = (UnityEngine.Object) value;
        }
    }
    [SerializeField, HideInInspector]
    UnityEngine.Object _anim;
    public float delay;
    IAction action;
    public int animID;
    public override void Play()
    {
        var a = new WaitSec(delay);
        // After the delay, playback is skipped if this component has been destroyed; action is
        // cleared either way, which ends the pending-visible period.
        a.onFinish += (s, _) =>
        {
            if(this)
            anim.playAmination(animID).speed = 0.5f;
            action = null;
        };
        action = a;
        a.fire();
    }
    public override void Stop()
    {
        if (action != null)
            action.stop();
        anim.clearQueue();
    }
    public override bool isVisible()
    {
        var vis = anim.isVisible();
        if (action != null || (vis && anim.currentState != null))
            return true;
        return false;
    }
}
