// Stand-in for Unity's UnityEngine.TextAsset (the engine is not to be had here).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}
}
