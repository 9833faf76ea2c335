// A handler that takes a string.
public delegate void OnEventWithStr(string str);
