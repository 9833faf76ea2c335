// Stand-in for Unity's UnityEngine.Input (the engine is not to be had here): the host sets the touches and the
// mouse for the next frames, and the keys typed in the next frame; a button is down in the first frame it is held
// and up in the first frame after.
namespace UnityEngine
{
	public sealed class Input
	{
		static readonly bool[] held = new bool[3];
		static readonly bool[] wasHeld = new bool[3];
		static readonly bool[] frameHeld = new bool[3];

		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static string inputString = "";

		public static int touchCount { get { return touches.Length; } }

		public static void SetMouseButton(int button, bool pressed) { held[button] = pressed; }

		public static bool GetMouseButton(int button) { return frameHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return frameHeld[button] && !wasHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return !frameHeld[button] && wasHeld[button]; }

		internal static void BeginFrame() { System.Array.Copy(held, frameHeld, 3); }
		internal static void EndFrame()
		{
			System.Array.Copy(frameHeld, wasHeld, 3);
			inputString = "";
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			inputString = "";
			System.Array.Clear(held, 0, 3);
			System.Array.Clear(wasHeld, 0, 3);
			System.Array.Clear(frameHeld, 0, 3);
		}
	}
}
