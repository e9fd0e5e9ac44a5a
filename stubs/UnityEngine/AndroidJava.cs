// Stand-in for the engine (UnityEngine): the Android bridge (AndroidJavaObject, AndroidJavaClass). A Java class is the stand-in class of the same full name (stubs/Android/), whose static members are reached by name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly object instance;
		internal readonly Type type;

		internal AndroidJavaObject(object instance, Type type)
		{
			this.instance = instance;
			this.type = type;
		}

		public T GetStatic<T>(string fieldName)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
			FieldInfo f = type.GetField(fieldName, flags);
			return convert<T>(f != null ? f.GetValue(null) : type.GetProperty(fieldName, flags).GetValue(null));
		}

		public void CallStatic(string methodName, params object[] args) { invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return convert<T>(invoke(methodName, args)); }

		object invoke(string methodName, object[] args)
		{
			object[] plain = args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
			// This chooses the first method by name and argument count only. Unity instead matches
			// the Java signature built from the argument types.
			MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == plain.Length);
			if (m == null) throw new MissingMethodException(type.FullName, methodName);
			try { return m.Invoke(null, plain); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static T convert<T>(object value)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
				return (T)(object)(value == null ? null : new AndroidJavaObject(value, value.GetType()));
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null, find(className)) { }

		static Type find(string className)
		{
			Type t = typeof(AndroidJavaClass).Assembly.GetType(className);
			// Unity throws an AndroidJavaException here, not a TypeLoadException.
			if (t == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
			return t;
		}
	}
}
