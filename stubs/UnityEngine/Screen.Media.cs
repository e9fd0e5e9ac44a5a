// Stand-in for the engine (UnityEngine): the screen's pixel buffer (Screen.buffer) and Application.CaptureScreenshot.
using System.IO;

namespace UnityEngine
{
	public static partial class Screen
	{
		static RenderTexture screenBuffer;

		// Sized to the screen; a new blank buffer when the screen size changes.
		internal static RenderTexture buffer
		{
			get
			{
				if (screenBuffer == null || screenBuffer.width != width || screenBuffer.height != height)
					screenBuffer = new RenderTexture(width, height, 24);
				return screenBuffer;
			}
		}

		internal static void clearBuffer() { screenBuffer = null; }
	}

	public static partial class Application
	{
		// Writes the screen, scaled by superSize, as a PNG; a relative name is taken from the project folder (the parent of dataPath), as in the editor.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int s = System.Math.Max(superSize, 1);
			var shot = new Texture2D(Screen.width * s, Screen.height * s, TextureFormat.RGB24, false);
			shot.blit(Screen.buffer.pixels, Screen.width, Screen.height);
			string path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataPath)), filename);
			File.WriteAllBytes(path, shot.EncodeToPNG());
		}
	}
}
