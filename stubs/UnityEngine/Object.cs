// Stand-in for the engine (UnityEngine): Object, the base of every engine object (null when destroyed, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		static readonly List<WeakReference<Object>> all = new List<WeakReference<Object>>();
		internal bool destroyed;
		readonly int id;
		string objectName;

		public Object()
		{
			id = ++nextId;
			all.Add(new WeakReference<Object>(this));
			if (all.Count % 1024 == 0)
				all.RemoveAll(w => { Object o; return !w.TryGetTarget(out o) || o.destroyed; });
		}

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return (this ? name : "null") + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return id; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var w in all.ToArray())
			{
				Object o;
				if (w.TryGetTarget(out o) && !o.destroyed && type.IsInstanceOfType(o) && o.isFindable())
					found.Add(o);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
		internal virtual bool isFindable() { return true; }

		internal static void resetAll()
		{
			all.Clear();
		}

		public static void Destroy(Object obj) { if (obj) EngineHost.destroyLater(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.destroyNow(); }
		public static void DontDestroyOnLoad(Object target) { }

		internal virtual void destroyNow() { destroyed = true; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.instantiate(original); }
	}
}
