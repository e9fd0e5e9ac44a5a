// Stand-in for the engine (UnityEngine): PlayerPrefs, kept as JSON in the file ENGINE_PLAYERPREFS names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> prefs;

		internal static string path
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("ENGINE_PLAYERPREFS");
				return string.IsNullOrEmpty(s) ? Path.Combine(Path.GetTempPath(), "engine-playerprefs.json") : s;
			}
		}

		// keep == false: start empty (the file is rewritten on the next change); true: read the file again
		internal static void reset(bool keep)
		{
			prefs = keep ? null : new Dictionary<string, JsonElement>();
		}

		static Dictionary<string, JsonElement> data
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				return prefs;
			}
		}

		static void set(string key, object value)
		{
			data[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(path, JsonSerializer.Serialize(data));
		}

		public static bool HasKey(string key) { return data.ContainsKey(key); }
		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e;
			return data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}
}
