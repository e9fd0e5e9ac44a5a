// Stand-in for the engine (UnityEngine): GUITexture, a screen-space rectangle placed by its transform (viewport units) and pixel inset (no picture is kept).
namespace UnityEngine
{
	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w * 0.5f + pixelInset.x, p.y * h - s.y * h * 0.5f + pixelInset.y,
				s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}
}
