// Stand-in for the Unity engine: Time, Input (fed by the host), Debug, Application, PlayerPrefs,
// Resources (blank placeholder files under Resources/) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static partial class Time
	{
		public const float FrameTime = 1f / 60f;
		public static float time, deltaTime, unscaledTime, realtimeSinceStartup;
		public static float timeScale = 1f, fixedDeltaTime = FrameTime;
		internal static float fixedAccum, timeSinceLevelLoadStart;
		public static float timeSinceLevelLoad { get { return time - timeSinceLevelLoadStart; } }
		internal static void ResetClock()
		{
			time = deltaTime = unscaledTime = realtimeSinceStartup = fixedAccum = timeSinceLevelLoadStart = 0;
			timeScale = 1f; fixedDeltaTime = FrameTime;
		}
		internal static void Advance()
		{
			unscaledTime += FrameTime;
			realtimeSinceStartup += FrameTime;
			// deltaTime is always a fixed sixtieth of a second times timeScale, unlike Unity,
			// where it follows the real length of each frame.
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only the names follow Unity. These values run from 0 in order, while Unity's come from
		/// character codes (A is 97 there), so a KeyCode cast to or from an int does not match
		/// Unity.
		/// </summary>
		None, Backspace, Tab, Clear, Return, Pause, Escape, Space, Exclaim, DoubleQuote, Hash, Dollar, Ampersand, Quote,
		LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
		Alpha6, Alpha7, Alpha8, Alpha9, Colon, Semicolon, Less, Equals, Greater, Question, At, LeftBracket, Backslash,
		RightBracket, Caret, Underscore, BackQuote, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W,
		X, Y, Z, Delete, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown, F1, F2, F3, F4, F5,
		F6, F7, F8, F9, F10, F11, F12, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0, Mouse1,
		Mouse2, JoystickButton0, JoystickButton1
	}

	/// <summary>Input as the host sets it: a pressed key or button is down for one frame, held ones stay down.</summary>
	public static partial class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> pendingDown = new HashSet<string>(), pendingUp = new HashSet<string>(), taps = new HashSet<string>();
		static readonly Dictionary<string, string[]> buttonKeys = new Dictionary<string, string[]>
		{
			{ "Cancel", new[] { "Escape" } }, { "Submit", new[] { "Return", "KeypadEnter" } },
			{ "Fire1", new[] { "LeftControl", "Mouse0" } }, { "Fire2", new[] { "LeftAlt", "Mouse1" } }, { "Jump", new[] { "Space" } },
		};
		static readonly Dictionary<string, string> unityNames = new Dictionary<string, string>
		{
			{ "`", "BackQuote" }, { "enter", "Return" }, { "left shift", "LeftShift" }, { "right shift", "RightShift" },
			{ "left ctrl", "LeftControl" }, { "right ctrl", "RightControl" }, { "left alt", "LeftAlt" }, { "right alt", "RightAlt" },
			{ "up", "UpArrow" }, { "down", "DownArrow" }, { "left", "LeftArrow" }, { "right", "RightArrow" },
			{ ";", "Semicolon" }, { ",", "Comma" }, { ".", "Period" }, { "/", "Slash" }, { "[", "LeftBracket" }, { "]", "RightBracket" },
			{ "-", "Minus" }, { "=", "Equals" }, { "'", "Quote" }, { "\\", "Backslash" }, { "mouse 0", "Mouse0" },
		};
		public static Vector3 mousePosition;

		/// <summary>A KeyCode name or Unity key name to its KeyCode name; other names (buttons) stay as they are.</summary>
		public static string Canonical(string name)
		{
			if (unityNames.TryGetValue(name.ToLowerInvariant(), out var k)) return k;
			if (name.Length == 1 && char.IsDigit(name[0])) return "Alpha" + name;
			if (name.StartsWith("[") && name.Length == 3 && char.IsDigit(name[1])) return "Keypad" + name[1];
			foreach (var n in Enum.GetNames(typeof(KeyCode))) if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) return n;
			foreach (var n in buttonKeys.Keys) if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) return n;
			return name;
		}
		/// <summary>Down for one frame, then released.</summary>
		public static void Press(string name) { name = Canonical(name); pendingDown.Add(name); taps.Add(name); }
		public static void Hold(string name) { pendingDown.Add(Canonical(name)); }
		public static void Release(string name) { pendingUp.Add(Canonical(name)); }

		internal static void ResetAll() { held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); taps.Clear(); mousePosition = Vector3.zero; }
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (var k in pendingDown) if (held.Add(k)) down.Add(k);
			foreach (var k in pendingUp) if (held.Remove(k)) up.Add(k);
			pendingDown.Clear(); pendingUp.Clear();
		}
		internal static void EndFrame() { foreach (var k in taps) if (held.Contains(k) && !pendingDown.Contains(k)) pendingUp.Add(k); taps.Clear(); }

		static bool In(HashSet<string> set, string name) { return set.Contains(name); }
		/// <summary>
		/// A name that is neither a listed button nor a held key gives false here, whereas Unity
		/// throws an ArgumentException for a button not set up in its input settings.
		/// </summary>
		static bool Button(HashSet<string> set, string b) { return set.Contains(b) || (buttonKeys.TryGetValue(b, out var keys) && keys.Any(set.Contains)); }
		public static bool GetKey(KeyCode k) { return In(held, k.ToString()); }
		public static bool GetKeyDown(KeyCode k) { return In(down, k.ToString()); }
		public static bool GetKey(string k) { return In(held, Canonical(k)); }
		public static bool GetKeyDown(string k) { return In(down, Canonical(k)); }
		public static bool GetButton(string b) { return Button(held, b); }
		public static bool GetButtonDown(string b) { return Button(down, b); }
		public static bool GetButtonUp(string b) { return Button(up, b); }
		public static bool GetMouseButtonDown(int i) { return In(down, "Mouse" + i); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static float GetAxis(string name)
		{
			// Gives -1, 0 or 1 at once from the arrow and WASD keys, with none of Unity's
			// smoothing and no joystick. An unknown axis gives 0 here, where Unity throws.
			if (name == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
			if (name == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
			return 0;
		}
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static partial class Debug
	{
		/// <summary>Raised with each line logged, before it is printed.</summary>
		public static event Action<LogType, string> Logged;
		static void Write(LogType type, object message)
		{
			string line = (type == LogType.Log ? "" : type + ": ") + (message ?? "Null");
			Logged?.Invoke(type, line);
			Console.Out.WriteLine(line);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
	}


	public static partial class Application
	{
		/// <summary>From the setting GAME_DATA_PATH, else ./Data under the working folder; made if missing, as a player's data folder always exists.</summary>
		public static string dataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return Directory.CreateDirectory(Path.GetFullPath(string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "Data") : p)).FullName;
			}
		}
		/// <summary>The project's Assets/StreamingAssets folder (beside the Resources folder), which a build copies as it is.</summary>
		public static string streamingAssetsPath { get { return Path.Combine(Path.GetDirectoryName(Resources.Root), "Assets", "StreamingAssets"); } }
		/// <summary>Set once the game asks to quit; the host ends its loop on it.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		/// <summary>Writes the screen, blank pixels of Screen's size times superSize, as a PNG file; a relative
		/// path is under the player's folder (the parent of dataPath), its folders made as needed.</summary>
		public static void CaptureScreenshot(string file, int superSize = 1)
		{
			file = Path.Combine(dataPath, "..", file);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, new Texture2D(Screen.width * Math.Max(1, superSize), Screen.height * Math.Max(1, superSize)).EncodeToPNG());
		}
	}

	/// <summary>Kept in a file beside the save folder (the parent of Application.dataPath).</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.dataPath, "..", "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('\t');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}
		/// <summary>Forgets what was read, so the next read takes the file again (a new start).</summary>
		public static void Reload() { values = null; }
		/// <summary>
		/// Each set writes the whole file at once, unlike Unity, which writes PlayerPrefs to disk
		/// only on Save or on quitting.
		/// </summary>
		static void Set(string key, string v) { Values[key] = v; Save(); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}
		public static void SetInt(string key, int v) { Set(key, v.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int d = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var r) ? r : d; }
	}

	/// <summary>Assets are blank placeholder files under the Resources folder (the setting GAME_RESOURCES,
	/// else the Resources folder found beside Game.sln); each loaded file is one asset of the asked type.</summary>
	public static partial class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string root;
		public static string Root
		{
			get
			{
				if (root != null) return root;
				var env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return root = env;
				foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return root = Path.Combine(d.FullName, "Resources");
				return root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}
		static Object Asset(string file, Type type)
		{
			string key = file + "|" + type.FullName;
			if (cache.TryGetValue(key, out var o)) return o;
			o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileNameWithoutExtension(file);
			return cache[key] = o;
		}
		static Type Default(string file)
		{
			var ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") return typeof(AudioClip);
			if (ext == ".png" || ext == ".jpg" || ext == ".psd") return typeof(Texture2D);
			if (ext == ".mat") return typeof(Material);
			return typeof(Object);
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>Prefabs the host builds in code, by their path under Resources.</summary>
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		public static Object Load(string path, Type type)
		{
			if (Prefabs.TryGetValue(path, out var prefab)) return prefab;
			var full = Path.Combine(Root, path.Replace('\\', '/'));
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : Asset(file, type ?? Default(file));
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			var dir = Path.Combine(Root, path.Replace('\\', '/'));
			if (!Directory.Exists(dir)) { var one = Load(path, type); return one == null ? new Object[0] : new[] { one }; }
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).Select(f => Asset(f, type == typeof(Object) ? Default(f) : type)).ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// These attributes drop their text arguments, unlike Unity, whose attribute classes keep them
	/// in public fields.
	/// </summary>
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
	public sealed class SpaceAttribute : Attribute { }
	public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	public sealed class ContextMenu : Attribute { public ContextMenu(string m) { } }
	public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Takes one type only, unlike Unity, which also has constructors for two and three
		/// required components.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
}

namespace UnityEngine.Serialization
{
	/// <summary>Only makes the namespace exist; the game imports it and calls nothing in it.</summary>
	internal static class SerializationPlaceholder { }
}

namespace UnityEngine.Analytics
{
	/// <summary>Only makes the namespace exist; the game imports it and calls nothing in it.</summary>
	internal static class AnalyticsPlaceholder { }
}
