// Stand-in for the JSON library: SimpleJson's SimpleJson class, handing on to System.Text.Json.
using System;
using System.Text.Json;

namespace SimpleJson
{
	public static class SimpleJson
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static object DeserializeObject(string json, Type type)
		{
			return JsonSerializer.Deserialize(json, type, options);
		}

		public static T DeserializeObject<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}

		public static string SerializeObject(object json)
		{
			return JsonSerializer.Serialize(json, options);
		}
	}
}
