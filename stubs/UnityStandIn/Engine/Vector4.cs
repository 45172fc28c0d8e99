// Stand-in for Unity's UnityEngine.Vector4.
using System;

namespace UnityEngine
{
	public struct Vector4
	{
		public float w;
		public float x;
		public float y;
		public float z;

		public static Vector4 zero { get { return new Vector4(); } }
	}
}
