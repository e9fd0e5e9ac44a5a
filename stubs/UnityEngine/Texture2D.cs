// Stand-in for the engine (UnityEngine): Texture2D and TextureFormat (decoded with StbImageSharp, PNG written with StbImageWriteSharp).
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's texture with a flat array of colours, each channel rounded to 8 bits
	/// when stored, filled by SetPixel, ReadPixels or decoded image bytes; LoadImage and
	/// EncodeToPNG flip the rows, so stored row 0 is the image's bottom row.
	/// </summary>
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, RGB565 = 7 }

	public class Texture2D : Texture
	{
		[SerializeField] TextureFormat m_Format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Format = format;
			allocate(width, height);
		}

		bool hasAlpha { get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565; } }

		// Kept as 8 bits a channel; formats without alpha read back opaque.
		internal override Color store(Color c)
		{
			return new Color(quantize(c.r), quantize(c.g), quantize(c.b), hasAlpha ? quantize(c.a) : 1f);
		}
		static float quantize(float v) { return toByte(v) / 255f; }

		// Reads from RenderTexture.active, or from the screen when none is active.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture src = RenderTexture.active != null ? RenderTexture.active : Screen.buffer;
			int sx = (int)source.x, sy = (int)source.y;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int fx = sx + x, fy = sy + y, tx = destX + x, ty = destY + y;
					if (fx < 0 || fy < 0 || fx >= src.width || fy >= src.height || tx < 0 || ty < 0 || tx >= width || ty >= height) continue;
					pixels[ty * width + tx] = store(src.pixels[fy * src.width + fx]);
				}
		}

		/// <summary>
		/// Empty in this stub, since pixels change as soon as they are set; in Unity, changes made
		/// with SetPixel or ReadPixels reach the GPU copy only after Apply.
		/// </summary>
		public void Apply() { }

		public Color GetPixel(int x, int y)
		{
			return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = store(color);
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x0 = (int)System.Math.Floor(fx), y0 = (int)System.Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		// Replaces size and pixels with the decoded image (PNG, JPEG, ...); false when data is no image.
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch { return false; }
			if (img == null) return false;
			allocate(img.Width, img.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = store(new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f));
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			int comps = hasAlpha ? 4 : 3;
			var data = new byte[width * height * comps];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * comps;
					data[i] = toByte(c.r); data[i + 1] = toByte(c.g); data[i + 2] = toByte(c.b);
					if (hasAlpha) data[i + 3] = toByte(c.a);
				}
			using (var ms = new MemoryStream())
			{
				new ImageWriter().WritePng(data, width, height, hasAlpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
				return ms.ToArray();
			}
		}
		internal static byte toByte(float v) { return (byte)System.Math.Round(Mathf.Clamp01(v) * 255f); }
	}
}
