/*
 * Concrete video texture renderer with only an empty public constructor.
 */
using UnityEngine;

namespace Vuforia
{
    public class VideoTextureRenderer : VideoTextureRendererAbstractBehaviour
    {
        public VideoTextureRenderer()
        {

        }
    }
}
