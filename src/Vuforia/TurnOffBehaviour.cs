/*
 * When QCAR is enabled, Awake destroys this object's MeshRenderer and MeshFilter, so its mesh is
 * not drawn while the app runs.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        public TurnOffBehaviour()
        {

        }
        void Awake()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer);

                MeshFilter meshFilter = GetComponent<MeshFilter>();
                Destroy(meshFilter);
            }
        }
    }
}
