// Stand-in of Unity's PlayerPrefs: keys kept in a JSON file under Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> s_Values;
		static string s_File;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values {
			get {
				string file = FilePath;
				if (s_Values == null || s_File != file) {
					s_File = file;
					s_Values = new Dictionary<string, JsonElement>();
					if (File.Exists(file)) {
						try {
							s_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) ?? s_Values;
						} catch (JsonException) { }
					}
				}
				return s_Values;
			}
		}

		static void Set(string key, object value) {
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every change is written to disk at once. Unity keeps changes in memory until Save or
			// quit.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.Number) return defaultValue;
			return e.TryGetInt32(out int i) ? i : (int)e.GetDouble();
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) {
			if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.Number) return defaultValue;
			return (float)e.GetDouble();
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) {
			if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.String) return defaultValue;
			return e.GetString();
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save() {
			Dictionary<string, JsonElement> values = Values;
			File.WriteAllText(s_File, JsonSerializer.Serialize(values));
		}
	}
}
