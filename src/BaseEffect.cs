using UnityEngine;

/// <summary>
/// Effect on a transform, updated every frame by its EffectUpdater.
/// </summary>
public class BaseEffect {
    public Transform tr;
    public EffectUpdater updater;
    /// <summary>
    /// Uses the object's EffectUpdater, adding one when it has none.
    /// </summary>
    public BaseEffect(GameObject go)
    {
        var u = go.GetComponent<EffectUpdater>();
        if (!u)
            u = go.AddComponent<EffectUpdater>();
        init(u);
    }
    public BaseEffect(EffectUpdater updater)
    {
        init(updater);
    }
    void init(EffectUpdater u)
    {
        updater = u;
        tr = u.transform;
        u.addEffect(this);
    }
    public virtual void Update()
    {
    }
}
