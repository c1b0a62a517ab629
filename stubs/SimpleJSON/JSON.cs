// Stands in for the SimpleJSON library: read-only JSON nodes, parsed by System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Text that is not valid JSON gives a JSON null node: no keys, no items, Count 0.
		public static JSONNode Parse(string text)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					return new JSONNode(document.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return Parse("null");
			}
		}
	}

	// A missing key or index gives a real null, so == and != compare references.
	public class JSONNode
	{
		private readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public JSONNode this[string key]
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement value))
				{
					return new JSONNode(value);
				}
				return null;
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength())
				{
					return new JSONNode(element[index]);
				}
				return null;
			}
		}

		public int Count
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array)
				{
					return element.GetArrayLength();
				}
				int count = 0;
				if (element.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty property in element.EnumerateObject())
					{
						count++;
					}
				}
				return count;
			}
		}

		// A number, or a string holding an int; 0 otherwise.
		public int AsInt
		{
			get
			{
				int value;
				if (element.ValueKind == JsonValueKind.Number && element.TryGetInt32(out value))
				{
					return value;
				}
				if (element.ValueKind == JsonValueKind.String && int.TryParse(element.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				{
					return value;
				}
				return 0;
			}
		}

		// A string gives its text, anything else its JSON text, a null node null.
		public static implicit operator string(JSONNode node)
		{
			if (node == null)
			{
				return null;
			}
			if (node.element.ValueKind == JsonValueKind.String)
			{
				return node.element.GetString();
			}
			return node.element.GetRawText();
		}
	}
}
