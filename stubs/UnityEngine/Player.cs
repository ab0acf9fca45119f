// Stand-in for Unity's player services: Time, Random, Screen, Input, Cursor, GUI, PlayerPrefs, Debug, Resources, Application.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		static Stopwatch clock = Stopwatch.StartNew();
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// deltaTime here is a fixed step scaled by timeScale, while Unity measures how long the
		/// last frame took.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		internal static void Reset() { timeScale = 1f; time = unscaledTime = 0; frameCount = 0; }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Screen {
		public static int width, height;
		public static bool fullScreen;
		static Screen() { Reset(); }
		// the display's resolution; width and height are the window's
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() { SetResolution(1280, 720, false); }
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public enum CursorMode { Auto }
	public static class Cursor {
		internal static Texture2D texture;
		/// <summary>
		/// This stub ignores hotspot and cursorMode, while Unity uses both when it shows the
		/// cursor.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
	}

	public static class GUI {
		/// <summary>
		/// This stub records the text and returns it unchanged, while Unity draws an editable field
		/// and returns the user's edits.
		/// </summary>
		public static string TextField(Rect position, string text) { Engine.guiTexts.Add(text); return text; }
	}

	public static class PlayerPrefs {
		// the game stores nothing in PlayerPrefs, so there is nothing to delete
		public static void DeleteAll() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	// assets the host registered under a path, else text assets from the files under <output>/Resources/
	public static class Resources {
		internal static Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
		static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		/// <summary>
		/// Lookups find only host-registered assets and text files, while Unity's Load can return
		/// any type of asset in a Resources folder.
		/// </summary>
		public static Object Load(string path) {
			path = path.Trim('/');
			if (Engine.assets.TryGetValue(path, out Object a)) return a;
			string dir = Path.Combine(Dir, Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
			return file == null ? null : Text(file);
		}
		public static Object Load(string path, Type type) { return As(Load(path), type); }
		public static T Load<T>(string path) where T : Object { return (T)As(Load(path), typeof(T)); }
		public static Object[] LoadAll(string path, Type type) {
			path = path.Trim('/');
			var found = Engine.assets.Where(p => path == "" || p.Key == path || p.Key.StartsWith(path + "/")).Select(p => p.Value).ToList();
			string dir = Path.Combine(Dir, path);
			if (Directory.Exists(dir))
				found.AddRange(Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f).Select(Text));
			return found.Select(o => As(o, type)).Where(o => o != null).ToArray();
		}
		static Object As(Object o, Type type) {
			if (o == null || type.IsInstanceOfType(o)) return o;
			return typeof(Component).IsAssignableFrom(type) ? (o as GameObject)?.GetComponent(type) : null;
		}
		static TextAsset Text(string file) {
			if (!texts.TryGetValue(file, out TextAsset t))
				texts[file] = t = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
			return t;
		}
	}
}
