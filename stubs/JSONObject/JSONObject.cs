// Replacement for the JSONObject plug-in, written from its callers: a JSON object built field by
// field, its text written by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
	readonly Dictionary<string, object> fields = new Dictionary<string, object>();
	public void AddField(string name, string value) => fields[name] = value;
	public void AddField(string name, int value) => fields[name] = value;
	public override string ToString() => JsonSerializer.Serialize(fields);
}
