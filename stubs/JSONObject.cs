// Stand-in for the JSONObject library that Ad reads its ad list with; it hands on to
// System.Text.Json. Only the members that Ad calls.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	readonly JsonElement element;

	public JSONObject (string text) : this (JsonDocument.Parse (text).RootElement)
	{
	}

	JSONObject (JsonElement element)
	{
		this.element = element;
	}

	/// <summary>An array's items; empty for anything else.</summary>
	public List<JSONObject> list {
		get {
			List<JSONObject> items = new List<JSONObject> ();
			if (element.ValueKind == JsonValueKind.Array) {
				foreach (JsonElement item in element.EnumerateArray ()) {
					items.Add (new JSONObject (item));
				}
			}
			return items;
		}
	}

	/// <summary>An object's field, or null when it has none.</summary>
	public JSONObject GetField (string name)
	{
		if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty (name, out JsonElement field)) {
			return new JSONObject (field);
		}
		return null;
	}

	/// <summary>A string's value; null for anything else.</summary>
	public string str {
		get { return element.ValueKind == JsonValueKind.String ? element.GetString () : null; }
	}
}
