// Stand-in for the engine (UnityEngine): GameObject, a node of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
			tr = (Transform)Component.create(typeof(Transform), this);
			components.Add(tr);
		}

		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is accepted; Unity throws when a tag that is not defined in the project is
		/// assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			EngineHost.activeChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// Only the first type each RequireComponent names is added here; Unity adds every type
			// listed in the attribute.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = Component.create(type, this);
			components.Add(c);
			EngineHost.added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return collect<T>(typeof(T), false, false); }
		public T GetComponentInChildren<T>()
		{
			T[] found = collect<T>(typeof(T), true, false);
			return found.Length > 0 ? found[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return collect<T>(typeof(T), true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return collect<T>(typeof(T), true, includeInactive); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		T[] collect<T>(Type type, bool children, bool includeInactive)
		{
			var list = new List<T>();
			collect(type, children, includeInactive, list);
			return list.ToArray();
		}
		void collect<T>(Type type, bool children, bool includeInactive, List<T> list)
		{
			if (children && !includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c) list.Add((T)(object)c);
			if (!children) return;
			foreach (Transform child in tr.children.ToArray())
				child.gameObject.collect(type, true, includeInactive, list);
		}

		// calls the method of that name on every component that has one (the engine's render messages)
		internal void sendToAll(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (!(c is Transform))
					EngineHost.send(c, methodName, null);
		}

		internal override bool isFindable() { return activeInHierarchy; }

		internal override void destroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in tr.children.ToArray()) child.gameObject.destroyNow();
			bool wasActive = activeInHierarchy;
			Component[] comps = components.ToArray();
			if (wasActive)
				foreach (Component c in comps) EngineHost.disable(c);
			foreach (Component c in comps)
				if (c.awoken) EngineHost.send(c, "OnDestroy", null);
			foreach (Component c in comps) { c.destroyed = true; EngineHost.removed(c); }
			if (tr.parent != null) tr.parent.children.Remove(tr);
			destroyed = true;
			EngineHost.objects.Remove(this);
		}
	}
}
