// Stand-in for the Unity engine: time, input, logging, application, screen, resources, saved preferences,
// platform bridges.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Time moves only when the host calls Advance, by a fixed 1/30 s times timeScale, unlike
	/// Unity, which measures each frame's real length.
	/// </summary>
	public static class Time
	{
		public const float Step = 1f / 30f;
		public static float time { get; private set; }
		public static float deltaTime => Step * timeScale;
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time += deltaTime; realtimeSinceStartup += Step; }
		internal static void Reset() { time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Debug
	{
		public static void Log(object m) => Engine.Print("[Log] " + m);
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>
		/// Always Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = 30;
		static string Data()
		{
			var d = Environment.GetEnvironmentVariable("GAME_DATA");
			if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), "data");
			Directory.CreateDirectory(d);
			return d;
		}
		/// <summary>
		/// Both paths name one folder, from GAME_DATA or else data under the working directory,
		/// created on each read; Unity keeps them apart.
		/// </summary>
		public static string persistentDataPath => Data();
		public static string streamingAssetsPath => Data();
		public static int loadedLevel => Engine.loadedLevel;
		public static string loadedLevelName => Engine.SceneName(Engine.loadedLevel);
		static int Index(string n) { int i = Engine.SceneIndex(n); if (i < 0) Engine.Print("[Error] scene not in table: " + n); return i; }
		public static void LoadLevel(int i) => Engine.RequestLoad(i, false);
		public static void LoadLevel(string n) => Engine.RequestLoad(Index(n), false);
		public static AsyncOperation LoadLevelAsync(string n) => Engine.RequestLoad(Index(n), false);
		public static AsyncOperation LoadLevelAdditiveAsync(string n) => Engine.RequestLoad(Index(n), true);
		public static void Quit() { Engine.QuitRequested = true; Engine.Print("[Quit]"); }
		public static void OpenURL(string url) => Engine.Print("[OpenURL] " + url);
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone => done;
		public float progress => done ? 1 : 0;
	}

	public struct Resolution { public int width, height, refreshRate; }
	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36,
		Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
		/// The host presses a key: down (and held) next frame, up the frame after.
		public static void Press(KeyCode k) => pressed[k] = Time.frameCount + 1;
		internal static void Clear() => pressed.Clear();
		static bool At(KeyCode k, int d) => pressed.TryGetValue(k, out var f) && f + d == Time.frameCount;
		public static bool GetKeyDown(KeyCode k) => At(k, 0);
		/// <summary>
		/// True only on the frame after Press, like GetKeyDown, unlike Unity, where GetKey stays
		/// true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) => At(k, 0);
		public static bool GetKeyUp(KeyCode k) => At(k, 1);
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
		public static bool GetButton(string n) => n == "Fire1" && GetMouseButton(0);
		public static bool GetButtonDown(string n) => n == "Fire1" && GetMouseButtonDown(0);
		public static Vector3 mousePosition => Engine.Finger;
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		/// A blank placeholder asset of the asked type, named after the path's last part (one per path and type).
		internal static Object Blank(string path, Type t)
		{
			if (path == null) return null;
			if (t == null || t == typeof(Object)) t = typeof(GameObject);
			if (cache.TryGetValue((path, t), out var o) && o != null) return o;
			string n = path.Substring(path.LastIndexOf('/') + 1);
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				var g = (cache.TryGetValue((path, typeof(GameObject)), out var x) && x != null) ? (GameObject)x : new GameObject(n) { placeholder = true };
				if (!g.asset) { g.asset = true; Engine.objects.Remove(g); cache[(path, typeof(GameObject))] = g; }
				o = t == typeof(GameObject) ? g : (Object)g.GetComponent(t);
			}
			else if (t == typeof(TextAsset)) o = null;
			else if (t == typeof(Texture) || t == typeof(Texture2D)) o = new Texture2D(2, 2) { name = n };
			else if (t == typeof(Material)) o = new Material((Shader)null) { name = n };
			else if (t.IsSubclassOf(typeof(Object)) && !t.IsAbstract) { o = (Object)Activator.CreateInstance(t, true); o.name = n; }
			if (o != null) cache[(path, t)] = o;
			return o;
		}
		/// <summary>
		/// A path with no asset still gives a new blank object, unlike Unity, which returns null.
		/// </summary>
		public static Object Load(string path) => Blank(path, path != null && path.StartsWith("Materials/") ? typeof(Material) : typeof(GameObject));	// the asset's own type: materials by their folder
		public static T Load<T>(string path) where T : Object => Blank(path, typeof(T)) as T;
		public static void UnloadAsset(Object o) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> d;
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static Dictionary<string, string> D
		{
			get
			{
				if (d != null) return d;
				d = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (var l in System.IO.File.ReadAllLines(File)) { int i = l.IndexOf('\t'); if (i > 0) d[Uri.UnescapeDataString(l.Substring(0, i))] = Uri.UnescapeDataString(l.Substring(i + 1)); }
				return d;
			}
		}
		/// Forgets what is held in memory (the next read loads the file again).
		public static void Reload() => d = null;
		public static void Save() => System.IO.File.WriteAllLines(File, D.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		/// <summary>
		/// Each Set writes the whole file at once; Unity writes on Save or on quit.
		/// </summary>
		static void Set(string k, string v) { D[k] = v; Save(); }
		public static void SetInt(string k, int v) => Set(k, v.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string k, string v) => Set(k, v ?? "");
		public static int GetInt(string k, int def = 0) => D.TryGetValue(k, out var v) && int.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var r) ? r : def;
		public static string GetString(string k, string def = "") => D.TryGetValue(k, out var v) ? v : def;
		public static bool HasKey(string k) => D.ContainsKey(k);
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}

	public static class AndroidJNIHelper { public static bool debug { get; set; } }
	// Java calls are kept in SdkPump.calls ("Java.method args"); where an object is asked for, the device has one.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>
		/// No Java runs: the call is only logged, and the result is a new empty object or the
		/// type's default.
		/// </summary>
		static T Ret<T>(string m, object[] args) { global::SdkPump.Call("Java." + m, args); return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m) : default; }
		public void Call(string m, params object[] args) => Ret<object>(m, args);
		public void CallStatic(string m, params object[] args) => Ret<object>(m, args);
		public T CallStatic<T>(string m, params object[] args) => Ret<T>(m, args);
		public T GetStatic<T>(string f) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(f) : default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
