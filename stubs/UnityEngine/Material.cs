// Stand-in for Unity's UnityEngine.Material (the engine is not to be had here): the main colour and the named
// colours of its shader ("_Color" is the main one).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		internal Material Copy()
		{
			Material copy = new Material();
			copy.colors = new Dictionary<string, Color>(colors);
			return copy;
		}
	}
}
