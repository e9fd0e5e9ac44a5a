// Stand-in for the engine (UnityEngine): the host that runs the scene's frames (used by the example and the tests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> live = new List<Component>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static double fixedTime, fixedDone;

		public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platformSet = value; } }
		public static bool IsPlaying { get { return Application.playing; } set { Application.playing = value; } }
		public static bool HasGyroscope { get; set; }
		public static Vector3 Gravity { get { return Input.gyro.gravity; } set { Input.gyro.gravity = value; } }

		public static void SetScreen(int w, int h) { Screen.w = w; Screen.h = h; }
		public static void MouseMove(Vector3 p) { Input.pendingMouse = p; }
		public static void MouseDown(Vector3 p) { Input.pendingMouse = p; Input.pendingDown.Add(0); }
		public static void MouseUp(Vector3 p) { Input.pendingMouse = p; Input.pendingUp.Add(0); }
		public static void SetTouches(params Touch[] touches) { Input.pendingTouches = touches; }
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
		public static void Pause(bool paused) { broadcast("OnApplicationPause", paused); }

		// hooks for the other areas' partial files
		static partial void resetMedia();
		static partial void resetAR();

		/// <summary>Destroys the whole scene and resets time, input, screen and flags; PlayerPrefs start empty unless keepPrefs.</summary>
		public static void Reset(bool keepPrefs = false)
		{
			// callbacks may make new objects (singletons); those go too, silently after a few passes
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null) go.destroyNow();
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			live.Clear();
			pendingDestroy.Clear();
			Coroutine.running.Clear();
			Object.resetAll();
			fixedTime = fixedDone = 0;
			Time.reset();
			Input.reset();
			Screen.reset();
			Application.platformSet = null;
			Application.editorSet = null;
			Application.playing = true;
			Application.targetFrameRate = -1;
			HasGyroscope = false;
			PlayerPrefs.reset(keepPrefs);
			resetMedia();
			resetAR();
		}

		/// <summary>Runs whole frames of the given length.</summary>
		public static void Step(int frames = 1, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < frames; i++) frame(deltaTime);
		}

		static void frame(float length)
		{
			Time.frames++;
			float dt = length * Time.timeScale;
			float now = Time.t + dt;
			Input.update();
			startAll();
			fixedTime += dt;
			// Fixed steps use a hard-coded 0.02 s, and there is no cap on how many run in one
			// frame; Unity takes the step from Time.fixedDeltaTime and limits catch-up with
			// Time.maximumDeltaTime.
			while (fixedTime - fixedDone >= 0.02 - 1e-6)
			{
				fixedDone += 0.02;
				Time.dt = 0.02f;
				Time.t = (float)fixedDone;
				callAll("FixedUpdate", true);
			}
			Time.dt = dt;
			Time.t = now;
			startAll();
			callAll("Update", true);
			Coroutine.resume(false);
			callAll("LateUpdate", true);
			destroyPending();
			foreach (Camera cam in Camera.allCameras.OrderBy(c => c.depth)) cam.Render();
			// OnGUI runs once per frame here; Unity calls it more than once per frame, for its
			// layout, repaint and input events.
			callAll("OnGUI", false);
			Coroutine.resume(true);
			destroyPending();
		}

		// the destroys asked for so far in this frame
		static void destroyPending()
		{
			Object[] doomed = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in doomed) Object.DestroyImmediate(o);
		}

		static void startAll()
		{
			foreach (Component c in live.ToArray())
				if (!c.started && c.running && runs(c))
				{
					c.started = true;
					send(c, "Start", null);
				}
		}

		static void callAll(string method, bool startedOnly)
		{
			foreach (Component c in live.ToArray())
				if (c.running && (c.started || !startedOnly) && runs(c)) send(c, method, null);
		}

		static bool runs(Component c)
		{
			return Application.playing || c.GetType().IsDefined(typeof(ExecuteInEditMode), true);
		}

		internal static void broadcast(string method, object arg)
		{
			foreach (Component c in live.ToArray())
				if (!c.destroyed && c.gameObject.activeInHierarchy && runs(c)) send(c, method, new[] { arg });
		}

		internal static void destroyLater(Object obj) { pendingDestroy.Add(obj); }

		// a component was added to its GameObject
		internal static void added(Component c)
		{
			live.Add(c);
			if (c.gameObject.activeInHierarchy && runs(c)) wake(c);
		}

		// Awake once, then OnEnable when it runs
		static void wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; send(c, "Awake", null); }
			if (c.running) send(c, "OnEnable", null);
		}

		internal static void removed(Component c) { live.Remove(c); }

		// a Behaviour is being enabled / disabled (or destroyed)
		internal static void enable(Component c)
		{
			if (c.gameObject.activeInHierarchy && !c.destroyed && runs(c)) wake(c);
		}
		internal static void disable(Component c)
		{
			if (c.awoken && c.running) send(c, "OnDisable", null);
		}

		// activeInHierarchy of go may have changed
		internal static void activeChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was) activate(go);
			else if (was && !now) deactivate(go);
		}

		static void activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (!c.destroyed && runs(c)) wake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) activate(child.gameObject);
		}

		static void deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && !c.destroyed && c.isEnabled) send(c, "OnDisable", null);
				if (c is MonoBehaviour) Coroutine.stopAll((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) deactivate(child.gameObject);
		}

		// calls target's method of that name (any access level, base classes too)
		internal static void send(object target, string method, object[] args)
		{
			MethodInfo m = find(target.GetType(), method, args == null ? 0 : args.Length);
			if (m == null) return;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			try
			{
				m.Invoke(target, pass);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo find(Type type, string name, int argc)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				byName[name] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
				if (m.GetParameters().Length == argc) return m;
			foreach (MethodInfo m in found)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}
	}
}
