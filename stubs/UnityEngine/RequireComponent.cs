// Stand-in for Unity's UnityEngine.RequireComponent (the engine is not to be had here): AddComponent does not
// add the required ones.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
