// Stand-in for the engine (UnityEngine): Texture, the pixel buffer under every texture, render target and the screen.
namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear }

	public class Texture : Object
	{
		// Row-major, row 0 at the bottom, as the engine reads pixels.
		[SerializeField] internal Color[] pixels = new Color[0];
		[SerializeField] int w, h;

		public int width { get { return w; } }
		public int height { get { return h; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

		internal void allocate(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		// Fills the whole texture with src scaled (nearest) to its size.
		internal void blit(Color[] src, int srcWidth, int srcHeight)
		{
			draw(src, srcWidth, srcHeight, 0, 0, w, h);
		}

		internal void fill(Color c)
		{
			c = store(c);
			for (int i = 0; i < pixels.Length; i++) pixels[i] = c;
		}

		// Copies src scaled (nearest) into the given rect of this texture, clipped to its edges.
		internal void draw(Color[] src, int srcWidth, int srcHeight, int rx, int ry, int rw, int rh)
		{
			if (rw <= 0 || rh <= 0 || srcWidth == 0 || srcHeight == 0) return;
			for (int y = System.Math.Max(ry, 0); y < System.Math.Min(ry + rh, h); y++)
				for (int x = System.Math.Max(rx, 0); x < System.Math.Min(rx + rw, w); x++)
					pixels[y * w + x] = store(src[((y - ry) * srcHeight / rh) * srcWidth + (x - rx) * srcWidth / rw]);
		}

		internal virtual Color store(Color c) { return c; }
	}
}
