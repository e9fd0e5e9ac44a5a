// Stand-in for the engine (UnityEngine): Component, Behaviour, MonoBehaviour and ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject go;
		internal bool awoken, started;

		internal static Component create(Type type, GameObject owner)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = owner;
			return c;
		}

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// Compares plain strings here; unlike Unity, this stub never reports an error for a tag
		/// that is not defined in the project.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }

		internal virtual bool isEnabled { get { return true; } }
		internal bool running { get { return !destroyed && isEnabled && go.activeInHierarchy; } }
		internal override bool isFindable() { return go.activeInHierarchy; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		internal override void destroyNow()
		{
			if (destroyed || this is Transform) return;
			EngineHost.disable(this);
			if (awoken) EngineHost.send(this, "OnDestroy", null);
			destroyed = true;
			go.components.Remove(this);
			EngineHost.removed(this);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value == m_Enabled) return;
				if (!value) EngineHost.disable(this);
				m_Enabled = value;
				if (value) EngineHost.enable(this);
			}
		}
		public bool isActiveAndEnabled { get { return running; } }
		internal override bool isEnabled { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// On an inactive GameObject this returns a coroutine that ends without running any of the
		/// routine; Unity logs an error and does not start it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.start(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			EngineHost.send(so, "Awake", null);
			EngineHost.send(so, "OnEnable", null);
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
