// Replacement for the SimpleJSON plug-in, written from its callers: the parsing is handed on to
// System.Text.Json. A missing key or index gives an empty node.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
	}

	public class JSONNode {
		readonly JsonElement e;
		internal JSONNode(JsonElement element) { e = element; }

		public JSONNode this[string key] => new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) ? v : default);
		public JSONNode this[int index] => new JSONNode(e.ValueKind == JsonValueKind.Array && index >= 0 && index < e.GetArrayLength() ? e[index] : default);

		public int Count => e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : e.ValueKind == JsonValueKind.Object ? e.EnumerateObject().Count() : 0;

		public string Value => e.ValueKind == JsonValueKind.String ? e.GetString()
			: e.ValueKind == JsonValueKind.Undefined || e.ValueKind == JsonValueKind.Null ? "" : e.GetRawText();

		public bool AsBool => bool.TryParse(Value, out bool b) ? b : Value != "";

		public static implicit operator string(JSONNode node) => node?.Value;
		public override string ToString() => Value;
	}
}
