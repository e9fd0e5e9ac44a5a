/*
 * Effect part that starts and stops a legacy Animation; it always reports itself not visible, so
 * it never keeps its effect alive.
 */
using UnityEngine;

public class MGFEAnimation : MGFEComponent {
    [Evlalio.EditorPlus.Editable]
    public Animation anim;
    public override void Play()
    {
        anim.Play();
    }
    public override void Stop()
    {
        anim.Stop();
    }
    public override bool isVisible()
    {
        return false;
    }

}
