// Told which button of a message box was pressed: 0 for the first.
public delegate void WSMessageBoxDelegate(int userData, int btIndex);
