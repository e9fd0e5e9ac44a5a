using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Gives engine objects, which are not serializable, a surrogate that writes their serialized
/// fields as a record; the record rebuilds an object of the same class when read, with no selector.
/// </summary>
public class UnitySurrogateSelector : ISurrogateSelector
{
	ISurrogateSelector next;

	public void ChainSelector(ISurrogateSelector selector)
	{
		next = selector;
	}

	public ISurrogateSelector GetNextSelector()
	{
		return next;
	}

	public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
	{
		if(typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			selector = this;
			return new ObjectSurrogate();
		}
		if(next != null)
			return next.GetSurrogate(type, context, out selector);
		selector = null;
		return null;
	}

	/// <summary>
	/// Public or [SerializeField] fields, not [NonSerialized], of the class and its bases below
	/// UnityEngine.Object.
	/// </summary>
	static List<FieldInfo> serializedFields(Type type)
	{
		var res = new List<FieldInfo>();
		for(; type != typeof(UnityEngine.Object); type = type.BaseType)
		{
			foreach(var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if(f.IsNotSerialized)
					continue;
				if(f.IsPublic || f.IsDefined(typeof(SerializeField), true))
					res.Add(f);
			}
		}
		return res;
	}

	class ObjectSurrogate : ISerializationSurrogate
	{
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(ObjectRecord));
			info.AddValue("type", obj.GetType().AssemblyQualifiedName);
			var fields = serializedFields(obj.GetType());
			for(int i = 0; i < fields.Count; i++)
				info.AddValue("f" + i, fields[i].GetValue(obj), fields[i].FieldType);
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// What the surrogate writes; reading it gives back the engine object.
	/// </summary>
	[Serializable]
	class ObjectRecord : ISerializable, IObjectReference
	{
		UnityEngine.Object obj;

		ObjectRecord(SerializationInfo info, StreamingContext context)
		{
			var type = Type.GetType(info.GetString("type"));
			if(typeof(ScriptableObject).IsAssignableFrom(type))
				obj = ScriptableObject.CreateInstance(type);
			else
				obj = (UnityEngine.Object)Activator.CreateInstance(type, true);
			var fields = serializedFields(type);
			for(int i = 0; i < fields.Count; i++)
				fields[i].SetValue(obj, info.GetValue("f" + i, fields[i].FieldType));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			throw new NotSupportedException();
		}

		public object GetRealObject(StreamingContext context)
		{
			return obj;
		}
	}
}
