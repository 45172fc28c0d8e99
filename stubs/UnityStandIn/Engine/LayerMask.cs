// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mMask;

		public int value { get { return mMask; } set { mMask = value; } }

		public static implicit operator LayerMask(int intVal) { LayerMask m; m.mMask = intVal; return m; }
		public static implicit operator int(LayerMask mask) { return mask.mMask; }
	}
}
