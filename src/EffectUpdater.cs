using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Updates its effects every frame and keeps dNormal, the direction its object moves in.
/// </summary>
public class EffectUpdater : MonoBehaviour {
    public Vector3 dNormal;
    List<BaseEffect> effects = new List<BaseEffect>();
    Vector3 lastPos;
    Transform tr;
    void Awake()
    {
        tr = transform;
        lastPos = tr.position;
    }
    public void addEffect(BaseEffect effect)
    {
        effects.Add(effect);
    }
    void Update()
    {
        // The move is measured before the effects run and lastPos read after them, so the
        // effects' own offsets do not count as moving.
        var d = tr.position - lastPos;
        if (d.sqrMagnitude > 0)
            dNormal = d.normalized;
        for (int i = 0; i < effects.Count; i++)
            effects[i].Update();
        lastPos = tr.position;
    }
}
