// Stand-ins for Unity's services: Time, Input (the phone, set by the host), Screen, Application,
// PlayerPrefs (a text file), Resources (PNG files), Debug (a log file), SystemInfo, the iPhone
// flags, Ping and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
		/// <summary>Each frame is 1/30 s of the phone's time, scaled by timeScale.</summary>
		internal static void Advance() { deltaTime = timeScale / 30f; time += deltaTime; }
	}

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static Vector2? tap, held;
		internal static int heldFrames;
		internal static float horizontal;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0f; }

		internal static void Reset() { tap = held = null; horizontal = 0; keys.Clear(); down.Clear(); acceleration = Vector3.zero; touches = new Touch[0]; }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(keys);
			keys.Clear();
			touches = held.HasValue
				? new[] { new Touch { position = new Vector2(held.Value.x, Screen.height - held.Value.y), phase = heldFrames++ == 0 ? TouchPhase.Began : TouchPhase.Stationary } }
				: new Touch[0];
		}

		internal static void EndFrame() { tap = null; down.Clear(); }
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "iPhone";
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	/// <summary>Settings kept in a plain text file: one "type key value" line each, tab-separated.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, (char type, string value)> values = new Dictionary<string, (char, string)>();
		static string file;

		internal static void Open(string path)
		{
			file = Path.GetFullPath(path);
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0].Length == 1) values[parts[1]] = (parts[0][0], parts[2]);
			}
		}

		static void Set(string key, char type, string value)
		{
			values[key] = (type, value);
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Value.type + "\t" + pair.Key + "\t" + pair.Value.value);
			File.WriteAllLines(file, lines);
		}

		static string Get(string key, char type) { return values.TryGetValue(key, out var v) && v.type == type ? v.value : null; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value.Replace('\t', ' ').Replace('\n', ' ')); }
		/// <summary>A key stored as another type reads as the default, as in Unity.</summary>
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		/// <summary>Every saved line, as the host's prefs command prints them.</summary>
		public static IEnumerable<string> Lines()
		{
			var keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys) yield return key + " = " + values[key].value;
		}
	}

	/// <summary>Loads the PNG files under the Resources folder as textures named by their path.</summary>
	public static class Resources
	{
		/// <summary>The Resources folder; by default the nearest one above the working folder or the program.</summary>
		public static string folder = Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory);
		static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

		static string Find(string start)
		{
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Resources"))) return Path.Combine(dir.FullName, "Resources");
			return null;
		}

		/// <summary>The texture at path, sized from its PNG header, or null where there is no such file.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Texture2D texture)) return texture;
			string file = folder == null ? null : Path.Combine(folder, path + ".png");
			if (file == null || !File.Exists(file)) return null;
			var header = new byte[24];
			using (FileStream s = File.OpenRead(file)) s.ReadExactly(header, 0, 24);
			int Word(int at) { return header[at] << 24 | header[at + 1] << 16 | header[at + 2] << 8 | header[at + 3]; }
			return loaded[path] = new Texture2D(Word(16), Word(20)) { name = path };
		}
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
	}

	/// <summary>The player's log: a file (Player.log by default), never standard output.</summary>
	public static class Debug
	{
		static StreamWriter log;
		internal static void Open(string path)
		{
			log?.Dispose();
			log = new StreamWriter(Path.GetFullPath(path), false);
		}
		internal static void Flush() { log?.Flush(); }
		public static void Log(object message) { log?.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>A ping whose answer never comes: this stand-in sends nothing.</summary>
	public sealed class Ping
	{
		public Ping(string address) { }
		public bool isDone { get { return false; } }
		public int time { get { return -1; } }
		public void DestroyPing() { }
	}

	/// <summary>A download: a file URL is read at once, any other URL over the network in the background.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = url.StartsWith("file://", StringComparison.Ordinal)
				? Task.FromResult(File.Exists(new Uri(url).LocalPath) ? File.ReadAllBytes(new Uri(url).LocalPath) : null)
				: client.GetByteArrayAsync(url);
		}

		public bool isDone { get { return download.IsCompleted; } }
	}
}
