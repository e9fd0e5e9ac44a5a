/*
 * Runs in edit mode as well. On enable, it sets each group's renderer shared-material render queue
 * to the group's value plus 3000, so queue 5 becomes 3005 for every renderer sharing that
 * material.
 */
using System;
using UnityEngine;
[ExecuteInEditMode]
public class RenderQueueSetter : MonoBehaviour
{
    public Group[] groups;
    
    void OnEnable()
    {
        for(int i = 0; i < groups.getLength(); i++)
        {
            var g = groups[i];
            g.rend.sharedMaterial.renderQueue = g.queue + 3000;
        }
    }
    [Serializable]
    public class Group
    {
        public Renderer rend;
        public int queue;
    }
}
