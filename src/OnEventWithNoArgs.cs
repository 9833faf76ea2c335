// A handler that takes nothing.
public delegate void OnEventWithNoArgs();
