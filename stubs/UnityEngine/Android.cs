// Stand-in of the Unity engine's bridge to Java (AndroidJavaClass, AndroidJavaObject): a Java
// class is the C# class of the same full name in this stand-in, called by reflection; off Android there
// is no Java to reach.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected Type type;
		readonly object instance;

		protected AndroidJavaObject() { }
		/// <summary>Wraps an object of a device stand-in, as a Java object handed back.</summary>
		public AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }

		protected object Invoke(string name, object[] args)
		{
			MethodInfo m = type.GetMethod(name) ?? throw new Exception($"java.lang.NoSuchMethodError: {name} in {type.FullName}");
			return m.Invoke(m.IsStatic ? null : instance, args);
		}

		protected static T As<T>(object value) => value is T t ? t : typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value) : (T)value;

		public T Call<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (Application.platform != RuntimePlatform.Android) throw new Exception("JNI: there is no Java VM off Android");
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
				?? throw new Exception($"java.lang.ClassNotFoundException: {className}");
		}

		public T CallStatic<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
		public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = type.GetField(fieldName);
			return As<T>(f != null ? f.GetValue(null) : type.GetProperty(fieldName).GetValue(null));
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>Stand-in of UnityScript's growable Array.</summary>
	public class Array : System.Collections.ArrayList { }
}
