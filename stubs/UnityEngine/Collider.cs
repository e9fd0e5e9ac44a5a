// Stand-in for the engine (UnityEngine): Collider, BoxCollider and SphereCollider (ray tests in world space; no simulation).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// A ray starting inside the collider does not hit it, as in the engine.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float t;
			if (!m_Enabled || !gameObject.activeInHierarchy || !hit(ray, out t) || t < 0 || t > maxDistance)
				return false;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t };
			return true;
		}

		// t: where along the ray (origin + direction * t) it first enters the shape.
		internal virtual bool hit(Ray ray, out float t) { t = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Tested in the box's local space, where the ray keeps its parameter t.
		internal override bool hit(Ray ray, out float t)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] * 0.5f, max = center[i] + size[i] * 0.5f;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min || o[i] > max) return false;
					continue;
				}
				float a = (min - o[i]) / d[i], b = (max - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near <= far;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool hit(Ray ray, out float t)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = ray.origin - transform.TransformPoint(center), d = ray.direction;
			float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(d, oc), c = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - 4 * a * c;
			t = disc < 0 ? 0 : (-b - (float)Math.Sqrt(disc)) / (2 * a);
			return disc >= 0;
		}
	}
}
