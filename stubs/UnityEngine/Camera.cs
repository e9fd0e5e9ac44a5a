// Stand-in for the engine (UnityEngine): Camera (projection, picking rays, render order hooks).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's enum also has Nothing (4). This one stops at Depth, so only these three flags can be
	/// set.
	/// </summary>
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

	public partial class Camera : Behaviour
	{
		// the AR SDK stand-in draws its video background here, between clearing and OnPostRender
		internal static Action<Camera> onDraw;

		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				var found = new List<Camera>();
				foreach (GameObject go in EngineHost.objects)
					if (go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera && ((Camera)c).enabled && c) found.Add((Camera)c);
				return found.ToArray();
			}
		}

		partial void clearTarget();

		public int pixelWidth { get { return target.width; } }
		public int pixelHeight { get { return target.height; } }
		/// <summary>
		/// This is read-only here and always the target's pixel ratio. Unity's Camera.aspect can
		/// also be set.
		/// </summary>
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public void Render()
		{
			gameObject.sendToAll("OnPreRender");
			clearTarget();
			if (onDraw != null) onDraw(this);
			gameObject.sendToAll("OnPostRender");
		}

		// half extents of the view at distance 1 (perspective) or of the box (orthographic)
		Vector2 halfView
		{
			get
			{
				float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(h * aspect, h);
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector2 half = halfView;
			float nx = p.x / pixelWidth * 2f - 1f, ny = p.y / pixelHeight * 2f - 1f;
			Transform t = transform;
			if (orthographic)
				return new Ray(t.position + t.rotation * new Vector3(nx * half.x, ny * half.y, nearClipPlane), t.forward);
			Vector3 dir = t.rotation * new Vector3(nx * half.x, ny * half.y, 1f);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}
	}
}
