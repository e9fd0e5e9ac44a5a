/*
 * When QCAR is enabled at Start, points every material slot of this object's renderer at
 * maskMaterial, so the object draws only with the mask.
 */
using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        public MaskOutBehaviour()
        {

        }
        void Start()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                Renderer rendererComponent = GetComponent<Renderer>();
                int materialCnt = rendererComponent.materials.Length;
                if (materialCnt == 1)
                {
                    rendererComponent.sharedMaterial = maskMaterial;
                }
                else
                {
                    // With several slots, each one gets maskMaterial; setting sharedMaterial would
                    // cover only the first.
                    Material[] materials = new Material[materialCnt];
                    for (int i = 0; i < materialCnt; i++)
                    {
                        materials[i] = maskMaterial;
                    }
                    rendererComponent.sharedMaterials = materials;
                }
            }
        }
    }
}
