// Stand-in for the engine (UnityEngine): Screen (size from ENGINE_SCREEN or EngineHost.SetScreen, orientation flags).
using System;

namespace UnityEngine
{
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

	public static partial class Screen
	{
		internal static int w, h;

		internal static void reset()
		{
			w = 1080; h = 1920;
			string s = Environment.GetEnvironmentVariable("ENGINE_SCREEN");
			if (!string.IsNullOrEmpty(s))
			{
				string[] p = s.ToLowerInvariant().Split('x');
				w = int.Parse(p[0]); h = int.Parse(p[1]);
			}
		}

		public static int width { get { if (w == 0) reset(); return w; } }
		public static int height { get { if (h == 0) reset(); return h; } }
		/// <summary>
		/// Follows the size only; Unity reports the device's orientation.
		/// </summary>
		public static ScreenOrientation orientation { get { return width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait; } }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}
}
