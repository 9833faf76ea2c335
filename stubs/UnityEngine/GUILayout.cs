// Stand-in for Unity's UnityEngine.GUILayout (the engine is not to be had here): controls are stacked down the
// left of the screen from the top, each as tall as its MinHeight; a toggle flips when clicked.
namespace UnityEngine
{
	public sealed class GUILayout
	{
		const float Width = 200f;
		static float cursor;

		internal static void BeginArea() { cursor = 0f; }

		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void EndVertical() { }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			float height = 20f;
			foreach (GUILayoutOption option in options) height = Mathf.Max(height, option.minHeight);
			Rect place = new Rect(0f, cursor, Width, height);
			cursor += height;
			if (!GUI.Clicked(place)) return value;
			GUI.changed = true;
			return !value;
		}

		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(minHeight); }

		public static void Space(float pixels) { cursor += pixels; }
	}
}
