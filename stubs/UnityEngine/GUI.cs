// Stand-in for Unity's immediate-mode UnityEngine.GUI (the engine is not to be had here): nothing is drawn; a
// button is pressed when the mouse goes down inside its rect, in GUI coordinates (y down).
namespace UnityEngine
{
	public class GUI
	{
		public static bool changed;

		internal static bool Clicked(Rect position)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonDown(0) && position.Contains(mouse);
		}

		public static bool Button(Rect position, string text) { return Clicked(position); }

		public static void Label(Rect position, string text) { }

		public static string TextField(Rect position, string text, int maxLength) { return text; }
	}
}
