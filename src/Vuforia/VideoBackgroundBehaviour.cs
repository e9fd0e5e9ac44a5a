using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A MonoBehaviour that configured a Camera to render the video background
    /// provided through Vuforia.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
    {
        /// <summary>
        /// Adds no behaviour of its own; all logic comes from the base.
        /// </summary>
        public VideoBackgroundBehaviour()
        {

        }
    }
}
