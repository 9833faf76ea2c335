using UnityEngine;

// The base of the lobby's views.
public class UIViewBase : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnDisable()
	{
	}
}
