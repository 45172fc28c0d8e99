// Stand-in for Unity's UnityEngine.AndroidJavaObject: records every call to the device and answers from a host-filled table.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Host side: every call in order, and the answers keyed "<class>.<method>".
		public static readonly List<JavaCall> Calls = new List<JavaCall>();
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		public sealed class JavaCall
		{
			public string ClassName;
			public string Method;
			public object[] Args;
		}

		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) { Record("<init>", args); }

		internal AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return Answer<ReturnType>(methodName); }

		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return Answer<ReturnType>(methodName); }

		public FieldType GetStatic<FieldType>(string fieldName) { Record(fieldName, new object[0]); return Answer<FieldType>(fieldName); }

		internal void Record(string method, object[] args)
		{
			lock (Calls) Calls.Add(new JavaCall { ClassName = className, Method = method, Args = args ?? new object[0] });
		}

		// The host's answer; else a new stand-in object (named after the method) or the type's default.
		T Answer<T>(string method)
		{
			object v;
			lock (Calls)
				if (Answers.TryGetValue(className + "." + method, out v))
					return v == null || v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(method);
			return default(T);
		}

		internal static void Clear()
		{
			lock (Calls) { Calls.Clear(); Answers.Clear(); }
		}
	}
}
