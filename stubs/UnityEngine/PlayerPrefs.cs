// Stand-in for UnityEngine.PlayerPrefs: typed values by key, kept in PlayerPrefs.json under
// Application.persistentDataPath, read at first use and written by Save (and by Application.Quit).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is stored with its type: "i" int, "f" float, "s" string, then the value.
		static Dictionary<string, string> _values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					string path = FilePath;
					_values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return _values;
			}
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Forget()
		{
			_values = null;
		}

		static string Get(string key, string type)
		{
			return Values.TryGetValue(key, out string value) && value.StartsWith(type) ? value.Substring(1) : null;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = "i" + value.ToString(CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value = Get(key, "i");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value = Get(key, "f");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Values[key] = "s" + value;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, "s") ?? defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
