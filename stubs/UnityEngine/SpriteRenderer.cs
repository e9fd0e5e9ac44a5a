// Stand-in for the engine (UnityEngine): Sprite (Sprite.Create), SpriteMeshType and SpriteRenderer.
namespace UnityEngine
{
	public enum SpriteMeshType { FullRect }

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			// Ignores pivot and pixelsPerUnit, unlike Unity.
			return new Sprite { texture = texture, rect = rect, name = "" };
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
}
