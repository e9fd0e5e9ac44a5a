// Stand-in for the AR SDK (Vuforia): VideoBackgroundAbstractBehaviour, which shows the camera frame behind the AR camera's view.
using UnityEngine;

namespace Vuforia
{
	public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour
	{
		private void Awake()
		{
			Camera.onDraw -= draw;
			Camera.onDraw += draw;
		}

		// When the AR camera renders, the current device frame fills its target.
		private static void draw(Camera camera)
		{
			var background = camera.GetComponent<VideoBackgroundAbstractBehaviour>();
			if (background != null && background.enabled)
				CameraDevice.Instance.drawFrame(camera.target);
		}
	}
}
