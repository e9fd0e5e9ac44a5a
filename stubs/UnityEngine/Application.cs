// Stand-in for the engine (UnityEngine): Application, RuntimePlatform, SystemInfo.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

	public static partial class Application
	{
		internal static RuntimePlatform? platformSet;
		internal static bool? editorSet;
		internal static bool playing = true;

		public static RuntimePlatform platform
		{
			get
			{
				if (platformSet == null)
				{
					string s = Environment.GetEnvironmentVariable("ENGINE_PLATFORM");
					platformSet = string.IsNullOrEmpty(s) ? RuntimePlatform.Android : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), s, true);
				}
				return platformSet.Value;
			}
		}
		public static bool isEditor
		{
			get
			{
				if (editorSet == null) editorSet = Environment.GetEnvironmentVariable("ENGINE_EDITOR") == "1";
				return editorSet.Value;
			}
		}
		public static bool isPlaying { get { return playing; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string dataPath
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("ENGINE_DATA_PATH");
				return string.IsNullOrEmpty(s) ? AppContext.BaseDirectory.TrimEnd('/', '\\') : s;
			}
		}

		// one scene here: loading a level sends OnLevelWasLoaded with its index, 0, to every active behaviour
		public static void LoadLevel(string name)
		{
			// The name is ignored, and nothing is loaded or destroyed. Unity's LoadLevel replaces
			// the current scene's objects with the named scene's before sending this.
			EngineHost.broadcast("OnLevelWasLoaded", 0);
		}
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope { get { return EngineHost.HasGyroscope; } }
	}
}
