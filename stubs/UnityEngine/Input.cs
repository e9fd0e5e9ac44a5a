// Stand-in for the engine (UnityEngine): Input (keys, mouse, touches, gyroscope) fed by EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Gyroscope
	{
		public bool enabled { get; set; }
		public Vector3 gravity { get; internal set; }
	}

	public static class Input
	{
		internal static readonly bool[] buttons = new bool[3], down = new bool[3], up = new bool[3];
		internal static readonly List<int> pendingDown = new List<int>(), pendingUp = new List<int>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static Touch[] touchList = new Touch[0], pendingTouches;
		internal static Vector3 mouse, pendingMouse;
		static Gyroscope gyroscope = new Gyroscope();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return down[b]; }
		public static bool GetMouseButtonUp(int b) { return up[b]; }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int i) { return touchList[i]; }
		public static Gyroscope gyro { get { return gyroscope; } }

		// called by the host at the start of each frame: what was fed since the last frame becomes this frame's state
		internal static void update()
		{
			for (int b = 0; b < 3; b++) down[b] = up[b] = false;
			mouse = pendingMouse;
			foreach (int b in pendingDown) { buttons[b] = true; down[b] = true; }
			foreach (int b in pendingUp) { buttons[b] = false; up[b] = true; }
			pendingDown.Clear();
			pendingUp.Clear();
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			touchList = pendingTouches ?? new Touch[0];
			pendingTouches = null;
		}

		internal static void reset()
		{
			for (int b = 0; b < 3; b++) buttons[b] = down[b] = up[b] = false;
			pendingDown.Clear(); pendingUp.Clear(); pendingKeys.Clear();
			keysDown.Clear();
			touchList = new Touch[0]; pendingTouches = null;
			mouse = pendingMouse = Vector3.zero;
			gyroscope = new Gyroscope();
		}
	}
}
