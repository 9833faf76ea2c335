// Stand-in for the JSONObject library (not to be had here): builds a JSON object and prints it, handing the
// work to System.Text.Json.
using System.Text.Json.Nodes;

public class JSONObject
{
	public enum Type { NULL = 0, STRING = 1, NUMBER = 2, OBJECT = 3, ARRAY = 4, BOOL = 5 }

	public Type type;
	readonly JsonObject fields = new JsonObject();

	public JSONObject() { type = Type.NULL; }

	public JSONObject(Type t) { type = t; }

	void Add(string name, JsonNode value)
	{
		type = Type.OBJECT;
		fields[name] = value;
	}

	public void AddField(string name, int val) { Add(name, JsonValue.Create(val)); }
	public void AddField(string name, long val) { Add(name, JsonValue.Create(val)); }
	public void AddField(string name, string val) { Add(name, JsonValue.Create(val)); }

	public string print() { return type == Type.NULL ? "null" : fields.ToJsonString(); }

	public override string ToString() { return print(); }
}
