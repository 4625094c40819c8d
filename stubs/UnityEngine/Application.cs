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
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get { return Engine.LoadedSceneName; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(name, true); }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, PS3, PS4, WiiU, XBOX360, XboxOne }
	public enum SystemLanguage { English, French, German, Spanish, Italian, Japanese, Unknown }

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public struct Resolution { public int width, height, refreshRate; }

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static string deviceUniqueIdentifier { get { return "local"; } }
	}

	public static class Debug
	{
		/// <summary>Debug.isDebugBuild answers as the editor does.</summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
		public static void Break() { }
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
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>Loads from the Resources folder beside the build: text files become TextAssets; missing ones give null.</summary>
	public static class Resources
	{
		public static string RootPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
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

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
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
