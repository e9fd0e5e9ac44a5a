// Stand-in for the engine (UnityEngine): Time.
namespace UnityEngine
{
	public static class Time
	{
		internal static float dt, t;
		internal static int frames;
		static float scale = 1f;
		public static float deltaTime { get { return dt; } }
		public static float time { get { return t; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		internal static void reset() { dt = t = 0f; frames = 0; scale = 1f; }
	}
}
