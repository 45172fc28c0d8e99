// Stand-in for Unity's UnityEngine.YieldInstruction: what a coroutine yields to wait.
using System;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
