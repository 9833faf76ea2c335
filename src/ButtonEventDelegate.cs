// What a prompt's button does.
public delegate void ButtonEventDelegate();
