// Stand-in for Unity's UnityEngine.WrapMode.
using System;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}
}
