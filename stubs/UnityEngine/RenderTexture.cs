// Stand-in for the engine (UnityEngine): RenderTexture, a texture cameras and Graphics draw into.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			allocate(width, height);
		}
	}
}
