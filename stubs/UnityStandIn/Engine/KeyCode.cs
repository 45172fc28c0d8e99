// Stand-in for Unity's UnityEngine.KeyCode (Escape is Android's back key).
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
