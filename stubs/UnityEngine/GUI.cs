// Stand-in for Unity's immediate-mode UnityEngine.GUI (the engine is not to be had here): nothing is drawn; a
// button is pressed when the mouse goes down inside its rect, in GUI coordinates (y down). A text field takes the
// keyboard when the mouse goes down inside it and loses it when the mouse goes down anywhere else.
namespace UnityEngine
{
	public class GUI
	{
		public static bool changed;
		internal static Rect? keyboard;

		internal static void BeginFrame() { if (Input.GetMouseButtonDown(0)) keyboard = null; }

		internal static bool Clicked(Rect position)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonDown(0) && position.Contains(mouse);
		}

		public static bool Button(Rect position, string text) { return Clicked(position); }

		public static void Label(Rect position, string text) { }

		// The field that has the keyboard adds this frame's keys, up to maxLength; a '\b' takes back one character.
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Clicked(position)) keyboard = position;
			if (!keyboard.Equals(position) || Input.inputString.Length == 0) return text;
			foreach (char c in Input.inputString)
			{
				if (c == '\b') text = text.Substring(0, System.Math.Max(0, text.Length - 1));
				else if (text.Length < maxLength) text += c;
			}
			changed = true;
			return text;
		}
	}
}
