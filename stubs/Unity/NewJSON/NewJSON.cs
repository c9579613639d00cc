// Stand-in for the NewJSON decoder used by the ad SDK's handler: real parsing with System.Text.Json.
// Objects become Hashtable, arrays ArrayList, numbers double; bad text gives null.
using System.Collections;
using System.Text.Json;

public class NewJSON
{
	public static object JsonDecode(string json)
	{
		if (json == null) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable h = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Read(p.Value);
			return h;
		case JsonValueKind.Array:
			ArrayList a = new ArrayList();
			foreach (JsonElement v in e.EnumerateArray()) a.Add(Read(v));
			return a;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
