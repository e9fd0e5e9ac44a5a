/*
 * Effect part wrapping a particle system and its children; stopping also clears particles, and it
 * counts as visible while any particle is alive.
 */
using UnityEngine;

public class MGFEParticleSystem : MGFEComponent
{
    [Evlalio.EditorPlus.Editable]
    public ParticleSystem system;
    public override void Play()
    {
        system.Play(true);
    }
    public override void Stop()
    {
        system.Stop(true);
        system.Clear(true);
    }
    public override bool isVisible()
    {
        return system.IsAlive(true);
    }
}
