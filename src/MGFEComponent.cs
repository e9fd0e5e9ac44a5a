/*
 * Abstract effect part with play, stop and a visibility query that decides whether its owning
 * effect stays active.
 */
using UnityEngine;

public abstract class MGFEComponent : MonoBehaviour {
    public abstract void Play();
    public abstract void Stop();
    public abstract bool isVisible();
}
