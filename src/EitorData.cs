using System.IO;
using System.Text.Json;

// The map editor's export: Game.infoEitorData written to a file as JSON.
public static class EitorData
{
	public static string path = "EitorData.json";

	public static void Export()
	{
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.IncludeFields = true;
		File.WriteAllText(path, JsonSerializer.Serialize(Game.getGame().infoEitorData, options));
	}
}
