// Stand-in for the AR SDK (Vuforia): QCARRuntimeUtilities, QCARManager and QCARRenderer.
using UnityEngine;

namespace Vuforia
{
	public static class QCARRuntimeUtilities
	{
		// The SDK runs on the phones, and in the editor's play mode on an emulated camera.
		public static bool IsQCAREnabled()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || IsPlayMode();
		}

		public static bool IsPlayMode()
		{
			return Application.isEditor;
		}
	}

	public class QCARManager
	{
		public static readonly QCARManager Instance = new QCARManager();

		public bool Initialized { get; internal set; }
	}

	public class QCARRenderer
	{
		public struct Vec2I
		{
			public int x;
			public int y;
		}

		public struct VideoTextureInfo
		{
			public Vec2I textureSize;
		}

		public static readonly QCARRenderer Instance = new QCARRenderer();

		// The video texture is sized to the camera device's frame.
		public VideoTextureInfo GetVideoTextureInfo()
		{
			var info = new VideoTextureInfo();
			info.textureSize.x = CameraDevice.Instance.frame.width;
			info.textureSize.y = CameraDevice.Instance.frame.height;
			return info;
		}
	}
}
