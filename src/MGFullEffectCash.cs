/*
 * Pool of reusable composite effects, indexed by effect id through effectList. The first
 * PlayEffect creates a pool parent object and prefills each entry's stack with initialCashCount
 * inactive instances. PlayEffect then pops an instance, or instantiates one when the stack is
 * empty, and reparents, positions and tags it with its id and this cache. Finished effects call
 * AddEffectToCash, which deactivates them and pushes them back under the pool parent.
 */
using System.Collections.Generic;
using UnityEngine;
using Collections;
using System;

public class MGFullEffectCash : MonoBehaviour
{
    public EffectList effectList;

    Transform cashParent;
    void ensureInitialization()
    {
        // The pool parent doubles as the initialized flag; entries without a prefab get no stack.
        if(!cashParent)
        {
            cashParent = new GameObject(name).transform;
            for(int i = 0; i < effectList.count; i++)
            {
                var el = effectList[i];
                if (el != null && el.effectRes != null)
                    el.initStack(cashParent);
            }
        }
    }
    public MGFullEffect PlayEffect(int id, Transform parent, Vector3 pos)
    {
        ensureInitialization();
        var effect = effectList[id].generateEffect(parent);
        effect.tr.localPosition = pos;
        effect.id = id;
        effect.cash = this;
        return effect;
    }
    /// <summary>
    /// The effect returns to the entry matching the id that PlayEffect stamped on it.
    /// </summary>
    public void AddEffectToCash(MGFullEffect e)
    {
        effectList[e.id].addEffectToCash(e, cashParent);
    }
    [Serializable]
    public class EffectInfo
    {
        public MGFullEffect effectRes;
        public int initialCashCount;
        /// <summary>
        /// Runtime-only stack of inactive instances; it is created by initStack, so it exists only
        /// after the pool has initialized.
        /// </summary>
        [NonSerialized]
        public Stack<MGFullEffect> cash;

        public void initStack(Transform cashParent)
        {
            cash = new Stack<MGFullEffect>(initialCashCount);
            for (int i = 0; i < initialCashCount; i++)
            {
                addEffectToCash(instantiateEffect(), cashParent);
            }
        }
        MGFullEffect instantiateEffect()
        {
            var e = MonoBehaviourExtension.instantiate(effectRes);
            return e;
        }
        public void addEffectToCash(MGFullEffect e, Transform cashParent)
        {
            // Parked under the pool parent and deactivated before being pushed.
            e.tr.parent = cashParent;
            e.gameObject.SetActive(false);
            cash.Push(e);
        }
        public MGFullEffect generateEffect(Transform parent)
        {
            MGFullEffect fe;
            if (cash.Count == 0)
            {
                fe = instantiateEffect();
            }
            else
            {
                fe = cash.Pop();
                // Reactivating a reused instance runs its OnEnable, which starts its parts again.
                fe.gameObject.SetActive(true);
            }
            fe.tr.parent = parent;
            return fe;
        }
        public override string ToString()
        {
            return String.Empty + effectRes;
        }
    }
    [Serializable]
    public class EffectList : ConstantIndexedList<EffectInfo>
    {

    }
}
