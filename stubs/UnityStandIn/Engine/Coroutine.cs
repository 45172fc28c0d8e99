// Stand-in for Unity's UnityEngine.Coroutine: a running routine of a MonoBehaviour, resumed by the loop.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Any other yielded value, null included, resumes on a later frame, as null does in Unity;
	/// Unity would instead wait until a yielded AsyncOperation is done.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal object wait;
		internal bool done;
		int yieldFrame, endFrame;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		// Runs the routine up to its next yield and notes what it waits for.
		internal void Advance()
		{
			object y;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
				y = routine.Current;
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			if (y is IEnumerator) y = PlayerLoop.StartCoroutine(owner, (IEnumerator)y);
			wait = y;
			yieldFrame = PlayerLoop.frame;
			if (y is WaitForSeconds) until = PlayerLoop.Time + ((WaitForSeconds)y).seconds;
			if (y is WaitForEndOfFrame) endFrame = PlayerLoop.inFrame && !PlayerLoop.inEndOfFrame ? PlayerLoop.frame : PlayerLoop.frame + 1;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame && endFrame <= PlayerLoop.frame;
			if (endOfFrame) return false;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is WaitForSeconds) return PlayerLoop.frame > yieldFrame && PlayerLoop.Time >= until - 1e-5f;
			return PlayerLoop.frame > yieldFrame;
		}
	}
}
