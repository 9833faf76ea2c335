using UnityEngine;

// A handler that takes an object.
public delegate void OnEventWithGameObject(GameObject go);
