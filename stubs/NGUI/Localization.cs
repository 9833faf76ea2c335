// Stand-in for NGUI's Localization (the NGUI library is not to be had here): Get reads the language file
// Resources/English.txt, lines "key = value"; an unknown key returns the key.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization current;
	Dictionary<string, string> entries;

	public static Localization instance
	{
		get
		{
			if (current == null) current = new GameObject("Localization").AddComponent<Localization>();
			return current;
		}
	}

	public string Get(string key)
	{
		if (entries == null)
		{
			entries = new Dictionary<string, string>();
			TextAsset file = Resources.Load("English") as TextAsset;
			if (file != null)
				foreach (string line in file.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) entries[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
		}
		string value;
		return entries.TryGetValue(key, out value) ? value : key;
	}
}
