/*
 * Static wrappers over JsonMapper: an object to JSON, or JSON to a JsonData tree or a T.
 */
using LitJson;

namespace MyDrama
{
	public static class JsonHelper
	{
		public static string ToJson(object obj)
		{
			return JsonMapper.ToJson(obj);
		}

		public static JsonData FromJson(string text)
		{
			return JsonMapper.ToObject(text);
		}

		public static T FromJson<T>(string text)
		{
			return JsonMapper.ToObject<T>(text);
		}
	}
}
