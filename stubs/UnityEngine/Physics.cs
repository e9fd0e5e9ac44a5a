// Stand-in for the engine (UnityEngine): Physics (gravity only; nothing is simulated) and RaycastHit.
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; } = new Vector3(0, -9.81f, 0);
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}
}
