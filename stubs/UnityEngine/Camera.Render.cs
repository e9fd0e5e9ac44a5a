// Stand-in for the engine (UnityEngine): Camera, the pixel side (its target and clearing it by its clear flags).
namespace UnityEngine
{
	public partial class Camera
	{
		[SerializeField] RenderTexture m_TargetTexture;

		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		internal RenderTexture target { get { return m_TargetTexture != null ? m_TargetTexture : Screen.buffer; } }

		// Meshes are not drawn: a camera only clears its target; Depth and Nothing keep what is there.
		partial void clearTarget()
		{
			if (clearFlags == CameraClearFlags.SolidColor || clearFlags == CameraClearFlags.Skybox)
				target.fill(backgroundColor);
		}
	}
}
