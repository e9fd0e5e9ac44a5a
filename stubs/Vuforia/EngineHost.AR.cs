// Stand-in for the AR SDK (Vuforia): the host's reset of the SDK and camera device state.
using Vuforia;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static partial void resetAR()
		{
			CameraDevice.Instance.reset();
			QCARManager.Instance.Initialized = false;
			BehaviourComponentFactory.Instance = null;
		}
	}
}
