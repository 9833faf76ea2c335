// A handler that takes an int and a bool.
public delegate void OnEventWithInt_Bool(int i, bool b);
