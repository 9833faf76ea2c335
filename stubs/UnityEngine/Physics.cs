// Stand-in for Unity's UnityEngine.Physics (the engine is not to be had here).
using System;

namespace UnityEngine
{
	public sealed class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			Engine.ignoredPairs.Add(Tuple.Create(collider1, collider2));
		}
	}
}
