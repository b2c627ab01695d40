// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in a file under Application.persistentDataPath,
// so that what one run saves the next run reads back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;
		static readonly object _lock = new object();

		/// <summary>
		/// Unlike Unity, which keeps these values in the registry on Windows, every platform here
		/// uses this one tab-separated text file.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if(_values != null) return _values;
				_values = new Dictionary<string, object>();
				if(!File.Exists(FilePath)) return _values;
				foreach(var line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					var parts = line.Split('\t');
					if(parts.Length != 3) continue;
					string key = Unescape(parts[1]), raw = Unescape(parts[2]);
					if(parts[0] == "i") _values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
					else if(parts[0] == "f") _values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
					else _values[key] = raw;
				}
				return _values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for(int i = 0; i < s.Length; i++)
			{
				if(s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock(_lock) { object v; return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue; }
		}
		static void Set(string key, object value) { lock(_lock) Values[key] = value; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { lock(_lock) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock(_lock) Values.Remove(key); }
		public static void DeleteAll() { lock(_lock) Values.Clear(); }

		public static void Save()
		{
			lock(_lock)
			{
				var sb = new StringBuilder();
				foreach(var kv in Values)
				{
					string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string raw = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
					sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
				}
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
			}
		}

		// Host and test entry: forget what is in memory, so that the next read loads the file again.
		public static void Reload() { lock(_lock) _values = null; }
	}
}
