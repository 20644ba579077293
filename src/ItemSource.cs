using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

/// <summary>
/// A node of a JSON text (object, array or value), read with System.Text.Json.
/// </summary>
public class ItemSource
{
	private readonly JsonElement element;

	public ItemSource(string json) : this(JsonDocument.Parse(json).RootElement)
	{
	}

	private ItemSource(JsonElement element)
	{
		this.element = element;
	}

	/// <summary>True for an array node.</summary>
	public bool IsArray => element.ValueKind == JsonValueKind.Array;

	/// <summary>The keys of an object node in text order (empty for other nodes).</summary>
	public List<string> Keys => element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Select(p => p.Name).ToList() : new List<string>();

	/// <summary>Number of entries of an array or object node.</summary>
	public int Count => IsArray ? element.GetArrayLength() : Keys.Count;

	/// <summary>The text of a string node, the JSON text of any other node.</summary>
	public string Value => element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();

	public ItemSource this[int index] => new ItemSource(element[index]);

	/// <summary>The child under key, or null when the node has none.</summary>
	public ItemSource this[string key] => element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement child) ? new ItemSource(child) : null;
}
