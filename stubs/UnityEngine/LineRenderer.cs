// Stand-in for Unity's UnityEngine.LineRenderer (the engine is not to be had here): it keeps the line's points
// and widths; a new line has two points, as in the engine.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}
}
