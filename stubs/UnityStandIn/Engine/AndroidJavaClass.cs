// Stand-in for Unity's UnityEngine.AndroidJavaClass: a device class whose static calls are recorded.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { Record("<init>", new object[0]); }
	}
}
