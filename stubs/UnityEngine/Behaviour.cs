// Stand-in for Unity's UnityEngine.Behaviour (the engine is not to be had here): enabling sends OnEnable and
// OnDisable while the object is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && owner.activeInHierarchy && this is MonoBehaviour)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void enabledSet(bool value) { isEnabled = value; }
	}
}
