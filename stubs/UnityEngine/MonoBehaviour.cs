// Stand-in for Unity's UnityEngine.MonoBehaviour (the engine is not to be had here): coroutines, stepped by
// Engine each frame while the object is active.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, value, true));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done) c.Step();
			coroutines.RemoveAll(c => c.done);
		}
	}
}
