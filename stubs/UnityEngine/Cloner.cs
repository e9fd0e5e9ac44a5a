// Stand-in for the engine (UnityEngine): Instantiate's copy of objects and hierarchies with their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object skip = new object();

		internal static Object instantiate(Object original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (root == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var pairs = new List<KeyValuePair<GameObject, GameObject>>();
			GameObject clone = cloneTree(root, null, map, pairs);
			foreach (var p in pairs)
				for (int i = 0; i < p.Key.components.Count; i++)
					if (!(p.Key.components[i] is Transform))
						copyFields(p.Key.components[i], p.Value.components[i], map, 0);
			clone.name = root.name + "(Clone)";
			Transform rt = clone.transform;
			rt.localPos = root.transform.position;
			rt.localRot = root.transform.rotation;
			rt.localScl = root.transform.localScale;
			foreach (var p in pairs)
				if (p.Value != clone) p.Value.selfActive = p.Key.selfActive;
			clone.SetActive(root.selfActive);
			return (Object)map[original];
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
		{
			var go = new GameObject(src.name);
			go.selfActive = false;
			go.tag = src.tag;
			map[src] = go;
			pairs.Add(new KeyValuePair<GameObject, GameObject>(src, go));
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPos = st.localPos;
			t.localRot = st.localRot;
			t.localScl = st.localScl;
			if (parent != null) { t.parentTr = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = Component.create(c.GetType(), go);
				go.components.Add(copy);
				EngineHost.added(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
				cloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static bool serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void copyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!serialized(f)) continue;
					object v = convert(f.GetValue(from), f.FieldType, map, depth);
					if (v != skip) f.SetValue(to, v);
				}
		}

		// the value a clone's field gets: references into the cloned hierarchy are pointed at the clones
		static object convert(object v, Type type, Dictionary<object, object> map, int depth)
		{
			// A null field of a [Serializable] class stays null here. Unity's serializer instead
			// gives the clone a new instance of that class.
			if (v == null) return null;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if (type.IsValueType && type.Namespace == "UnityEngine") return v;
			// Nested arrays and lists of lists are copied here too, although Unity does not
			// serialize them.
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				var src = (Array)v;
				Array arr = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object e = convert(src.GetValue(i), et, map, depth + 1);
					if (e == skip) return skip;
					arr.SetValue(e, i);
				}
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e = convert(item, et, map, depth + 1);
					if (e == skip) return skip;
					list.Add(e);
				}
				return list;
			}
			if ((type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && depth < 7
				&& (type.Namespace == null || !type.Namespace.StartsWith("System")))
			{
				// The copy takes the value's own class. Unity serializes by the field's declared
				// type, so a derived object held in such a field comes back as the base class
				// there.
				Type vt = v.GetType();
				object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				copyFields(v, copy, map, depth + 1);
				return copy;
			}
			return skip;
		}
	}
}
