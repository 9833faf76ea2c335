// Stand-in for Unity's coroutine types (the engine is not to be had here): null waits a frame, WaitForSeconds
// waits game time, a WWW waits until it is done, a Coroutine until it ends.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		internal bool done;
		float resumeAt = -1f;
		object waiting;
		int frame = -1;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal void Step()
		{
			if (done || frame == Time.frameCount) return;
			if (resumeAt >= 0f && Time.time < resumeAt - 1e-5f) return;
			if (waiting is WWW && !((WWW)waiting).isDone) return;
			if (waiting is Coroutine && !((Coroutine)waiting).done) return;
			frame = Time.frameCount;
			resumeAt = -1f;
			waiting = null;
			if (!routine.MoveNext())
			{
				done = true;
				return;
			}
			object current = routine.Current;
			if (current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			else waiting = current;
		}
	}
}
