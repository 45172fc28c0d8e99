// Stand-in for Unity's UnityEngine.WaitForSeconds: resumes a coroutine once that much loop time has passed.
using System;

namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
