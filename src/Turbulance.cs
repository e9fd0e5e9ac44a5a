/*
 * Effect that oscillates a transform around its starting local position with a triangle wave,
 * along the updater's normal turned 90 degrees in the XY plane.
 */
using UnityEngine;

public class Turbulance : BaseEffect {
    public float frequency;
    public float amplitude;
    public Vector3 basePos;
    float time;
    public Turbulance(GameObject go)
        : base(go)
    {
        init();
    }
    public Turbulance(EffectUpdater go)
        : base(go)
    {
        init();
    }
    void init()
    {
        time = 0;
        basePos = tr.localPosition;
    }
    public override void Update()
    {
        base.Update();
        time += Time.deltaTime;
        // The phase fraction is scaled to 0..4, values above 2 are folded back, and the result is
        // shifted to -1..1. Example: phase 0.75 gives 3, folds to 1, and ends at 0.
        var cTime = time * frequency;
        cTime -= Mathf.Floor(cTime);
        cTime *= 4;
        if (cTime > 2)
            cTime = 4 - cTime;
        cTime--;
        var norm = updater.dNormal;
        norm = new Vector3(norm.y, -norm.x, norm.z);
        tr.localPosition = basePos + norm * cTime * amplitude;
    }
}
