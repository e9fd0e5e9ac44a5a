// Stand-in for the engine (UnityEngine): Collider2D and BoxCollider2D (point tests in the collider's plane; no simulation).
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;

		public bool OverlapPoint(Vector2 point)
		{
			return isActiveAndEnabled && contains(transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)));
		}

		internal virtual bool contains(Vector2 local) { return false; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool contains(Vector2 local)
		{
			return Math.Abs(local.x - offset.x) <= size.x * 0.5f && Math.Abs(local.y - offset.y) <= size.y * 0.5f;
		}
	}
}
