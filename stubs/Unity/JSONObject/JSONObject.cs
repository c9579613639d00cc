// Stand-in for the JSONObject JSON library: parses for real with System.Text.Json into the tree the
// game reads (type, str, n, b, list with keys for objects). ToString gives JSON text ("null" for null).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public float n;
	public long i;
	public bool b;
	string _num;

	static readonly JsonSerializerOptions _text = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public JSONObject(string json)
	{
		if (string.IsNullOrEmpty(json)) return;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) Read(doc.RootElement);
		} catch (JsonException) {
			type = Type.NULL;
		}
	}

	JSONObject(JsonElement e) { Read(e); }

	void Read(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement v in e.EnumerateArray()) list.Add(new JSONObject(v));
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			_num = e.GetRawText();
			double d = e.GetDouble();
			n = (float)d;
			long l;
			i = e.TryGetInt64(out l) ? l : (long)d;
			break;
		case JsonValueKind.True: type = Type.BOOL; b = true; break;
		case JsonValueKind.False: type = Type.BOOL; b = false; break;
		default: type = Type.NULL; break;
		}
	}

	public int Count { get { return list.Count; } }

	// null when the field is absent
	public JSONObject GetField(string name)
	{
		int k = keys.IndexOf(name);
		return k < 0 ? null : list[k];
	}

	public JSONObject this[string name] { get { return GetField(name); } }
	public JSONObject this[int index] { get { return list[index]; } }

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (type) {
		case Type.STRING: sb.Append(JsonSerializer.Serialize(str, _text)); break;
		case Type.NUMBER: sb.Append(_num ?? n.ToString(CultureInfo.InvariantCulture)); break;
		case Type.BOOL: sb.Append(b ? "true" : "false"); break;
		case Type.OBJECT:
		case Type.ARRAY:
			sb.Append(type == Type.OBJECT ? '{' : '[');
			for (int k = 0; k < list.Count; k++) {
				if (k > 0) sb.Append(',');
				if (type == Type.OBJECT) sb.Append(JsonSerializer.Serialize(keys[k], _text)).Append(':');
				list[k].Print(sb);
			}
			sb.Append(type == Type.OBJECT ? '}' : ']');
			break;
		default: sb.Append("null"); break;
		}
	}
}
