// Stand-in for Unity's UnityEngine.AudioClip: a named sound (nothing is played).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
