// Stand-in for the Unity engine's Application, Screen, SystemInfo, Debug, PlayerPrefs, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>GAME_DATA_PATH points the data folder (save, PlayerPrefs) somewhere; the default is under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static bool isEditor { get { return false; } }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(name, true); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class Debug
	{
		/// <summary>Follows the build, as Unity's does (true in a development build only): true in a Debug build of this project (DEBUG defined), false in a Release build.</summary>
		public static bool isDebugBuild
		{
			get
			{
#if DEBUG
				return true;
#else
				return false;
#endif
			}
		}
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	/// <summary>Kept in a file under persistentDataPath, one "type key value" line each, written on Save and on every Set.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> _Values;
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (_Values != null) return _Values;
				_Values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var parts = line.Split(new[] { '\t' }, 3);
						if (parts.Length < 3) continue;
						string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
						_Values[key] = parts[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : parts[0] == "i" ? (object)int.Parse(value, CultureInfo.InvariantCulture) : value;
					}
				return _Values;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => (p.Value is float ? "f" : p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		private static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	/// <summary>Loads from the Resources folder beside the build: text files become TextAssets; missing ones give null.</summary>
	public static class Resources
	{
		public static string RootPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(RootPath, path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			if (type == typeof(Object) || typeof(TextAsset).IsAssignableFrom(type))
				return new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("", new byte[0]) { }
		internal TextAsset(string text, byte[] bytes) { this.text = text; this.bytes = bytes; }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
	}
}

namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
