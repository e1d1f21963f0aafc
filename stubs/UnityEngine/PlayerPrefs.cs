// Stand-in for Unity's PlayerPrefs: kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File)) { int tab = line.IndexOf('\t'); if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1); }
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		/// <summary>
		/// Each set or delete rewrites the file at once, unlike Unity, which writes on Save or
		/// quit. Ints are kept as text, so GetString reads them here, unlike Unity.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value.Replace("\n", "\\n"); Save(); }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v.Replace("\\n", "\n") : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key, ""), out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}
}
