// A handler that takes a bool.
public delegate void OnEventWithBool(bool b);
