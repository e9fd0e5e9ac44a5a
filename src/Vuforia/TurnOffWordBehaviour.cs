/*
 * When QCAR is enabled, Awake destroys this object's MeshRenderer and, if a child named Text
 * exists, that child's whole game object.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        public TurnOffWordBehaviour()
        {

        }

        void Awake()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer);
                var text = transform.FindChild("Text");
                if (text != null)
                    Destroy(text.gameObject);
            }
        }
    }
}
