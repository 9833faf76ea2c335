// Stand-in for Unity's UnityEngine.Resources (the engine is not to be had here). Load finds an asset the host
// put under that path, else the file Resources/<path>.txt beside the assembly as a TextAsset, else a blank
// placeholder object named after the path (missing art is a blank placeholder).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host's asset database: the object stands as an asset, out of the scene.
		public static void Put(string path, Object asset)
		{
			if (asset is GameObject) Engine.MarkAsset((GameObject)asset);
			assets[path] = asset;
		}

		// An AudioClip that no one put is a blank clip.
		public static Object Load(string path, System.Type type)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			if (type == typeof(AudioClip))
			{
				AudioClip clip = new AudioClip();
				clip.name = path;
				return clip;
			}
			return Load(path);
		}

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file))
			{
				TextAsset text = new TextAsset(File.ReadAllText(file));
				text.name = Path.GetFileName(path);
				return text;
			}
			GameObject blank = new GameObject(path);
			Engine.MarkAsset(blank);
			return blank;
		}
	}
}
