// Stand-in for Unity's UnityEngine.SkinQuality.
using System;

namespace UnityEngine
{
	public enum SkinQuality
	{
		Bone4 = 4,
	}
}
