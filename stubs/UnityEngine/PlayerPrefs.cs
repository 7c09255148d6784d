// Stand-in for the Unity engine's PlayerPrefs: int, float and string values kept across runs in a
// JSON file a person can edit (PLAYERPREFS_PATH, default playerprefs.json in the working folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(path) ? "playerprefs.json" : path;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					values = Read(FilePath);
				return values;
			}
		}

		/// <summary>JSON integers are ints, numbers with a fraction are floats.</summary>
		static Dictionary<string, object> Read(string path)
		{
			var read = new Dictionary<string, object>();
			if (!File.Exists(path))
				return read;
			JsonObject root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
			if (root == null)
				return read;
			foreach (var pair in root)
			{
				JsonValue value = pair.Value as JsonValue;
				if (value == null)
					continue;
				if (value.GetValueKind() == JsonValueKind.String)
					read[pair.Key] = value.GetValue<string>();
				else if (value.GetValueKind() == JsonValueKind.Number)
				{
					string text = value.ToJsonString();
					if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
						read[pair.Key] = i;
					else
						read[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture);
				}
			}
			return read;
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static float GetFloat(string key)
		{
			if (Values.TryGetValue(key, out object v))
			{
				if (v is float f) return f;
				if (v is int i) return i;
			}
			return 0f;
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : "";
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		/// <summary>Writes the values to the file: ints as JSON integers, floats with a fraction.</summary>
		public static void Save()
		{
			var root = new JsonObject();
			foreach (var pair in Values)
			{
				if (pair.Value is int i)
					root[pair.Key] = i;
				else if (pair.Value is float f)
					root[pair.Key] = JsonNode.Parse(FloatText(f));
				else
					root[pair.Key] = (string)pair.Value;
			}
			// This stub writes the file only here, while Unity also writes its preferences by
			// itself when the application quits.
			File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }) + "\n");
		}

		static string FloatText(float f)
		{
			string text = f.ToString("R", CultureInfo.InvariantCulture);
			return text.IndexOfAny(new[] { '.', 'E' }) < 0 ? text + ".0" : text;
		}
	}
}
