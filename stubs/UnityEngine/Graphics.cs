// Stand-in for the engine (UnityEngine): Graphics and GL (textures are copied into the current target; meshes and GL geometry are not drawn).
namespace UnityEngine
{
	public static class Graphics
	{
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }

		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Texture dst = RenderTexture.active != null ? RenderTexture.active : Screen.buffer;
			dst.draw(texture.pixels, texture.width, texture.height, (int)screenRect.x, (int)screenRect.y, (int)screenRect.width, (int)screenRect.height);
		}

		/// <summary>
		/// Draws nothing here; Unity queues the mesh to be rendered.
		/// </summary>
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
	}

	public static class GL
	{
		public const int QUADS = 7;
		/// <summary>
		/// These GL calls do nothing here, unlike Unity, which draws the geometry.
		/// </summary>
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex(Vector3 v) { }
		public static void TexCoord(Vector3 v) { }
		public static void Color(Color c) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
	}
}
