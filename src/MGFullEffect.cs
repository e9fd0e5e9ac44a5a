/*
 * Composite effect whose parts play when it is enabled and stop when it is disabled. Each frame it
 * checks its parts, and once none is visible it hands itself back to its cache.
 */
using UnityEngine;

public class MGFullEffect : MonoBehaviour {
    public MGFEComponent[] components;
    public Transform tr;
    public int id;
    public MGFullEffectCash cash;
    void Update()
    {
        for (int i = 0; i < components.Length; i++)
        {
            var c = components[i];
            if (c.isVisible())
                return;
        }
        // The cache deactivates the object, which triggers OnDisable to stop the parts and halts
        // these Update checks.
        if (cash)
            cash.AddEffectToCash(this);
    }
    void Awake()
    {
        OnEnable();
    }
    void OnEnable()
    {
        for (int i = 0; i < components.Length; i++)
        {
            var c = components[i];
            c.Play();
        }
    }
    void OnDisable()
    {
        for (int i = 0; i < components.Length; i++)
        {
            var c = components[i];
            c.Stop();
        }
    }
}
