// Replacement for LitJson, which NuGet does not serve: JsonData and JsonMapper on System.Text.Json, public fields included.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		private JsonElement m_element;

		public JsonData(JsonElement element)
		{
			m_element = element;
		}

		public ICollection<string> Keys
		{
			get { return m_element.EnumerateObject().Select(p => p.Name).ToList(); }
		}

		public JsonData this[string key]
		{
			get { return new JsonData(m_element.GetProperty(key)); }
		}

		/// <summary>
		/// Gives back the parsed text with its spacing, whereas LitJson writes the data out anew.
		/// </summary>
		public string ToJson()
		{
			return m_element.GetRawText();
		}
	}

	public static class JsonMapper
	{
		private static JsonSerializerOptions m_options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), m_options);
		}

		public static JsonData ToObject(string json)
		{
			return new JsonData(JsonDocument.Parse(json).RootElement);
		}

		public static T ToObject<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, m_options);
		}
	}
}
