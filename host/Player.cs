// The start program's player: registers each scene builder, runs the frame loop and turns typed
// commands into input, as the Unity player would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Player
	{
		/// <summary>Resets the engine, registers every builder in Host.Scenes and loads the first scene.</summary>
		public static void Start(string scene = "MainMenu")
		{
			Engine.Reset();
			Application.quitRequested = false;
			PlayerPrefs.Reload();
			foreach (var t in typeof(Player).Assembly.GetTypes().Where(t => t.Namespace == "Host.Scenes"))
			{
				var build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
				if (build != null) Engine.SceneBuilders[t.Name] = () => build.Invoke(null, null);
				// A builder shared by several scenes registers their names itself.
				t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
			}
			Kit.RegisterPrefabs();
			SceneManager.LoadScene(scene);
			Frames(2);
		}

		/// <summary>The player's command line: the first scene (else "MainMenu") and `-screen-quality` with a
		/// quality level's name or number, as a Unity player takes it.</summary>
		public static string CommandLine(params string[] args)
		{
			int q = Array.IndexOf(args, "-screen-quality");
			if (q >= 0 && q + 1 < args.Length)
				QualitySettings.SetQualityLevel(int.TryParse(args[q + 1], out var n) ? n : Array.FindIndex(QualitySettings.names, s => s.Equals(args[q + 1], StringComparison.OrdinalIgnoreCase)));
			return args.Length > 0 && q != 0 ? args[0] : "MainMenu";
		}

		public static void Frames(int n) { for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Step(); }
		public static void Wait(float seconds) { Frames(Mathf.CeilToInt(seconds / Time.FrameTime)); }

		/// <summary>Runs one typed command; false once the program should end.</summary>
		public static bool Execute(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return true;
			string arg = parts.Length > 1 ? line.Trim().Substring(parts[0].Length).Trim() : "";
			switch (parts[0])
			{
				case "quit": return false;
				case "key": case "button": Input.Press(arg); Frames(3); break;
				case "hold": Input.Hold(arg); Frames(1); break;
				case "release": Input.Release(arg); Frames(1); break;
				case "mouse": Input.mousePosition = new Vector3(F(parts[1]), F(parts[2]), 0); Frames(1); break;
				case "click": Click(arg); break;
				case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
				case "frames": Frames(int.Parse(arg)); break;
				case "wait": Wait(F(arg)); break;
				case "show": Console.Out.Write(Show()); break;
				default: Debug.LogWarning("Unknown command: " + parts[0]); break;
			}
			return !Application.quitRequested;
		}
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The active object at path; a segment "Name#N" picks the Nth (from 1) of the children of that name.</summary>
		static GameObject Need(string path)
		{
			var at = path.Split('#', 2);
			var g = GameObject.Find(at[0]);
			if (g != null && at.Length > 1)
			{
				var rest = at[1].Split('/', 2);
				var (parent, name) = (g.transform.parent, g.name);
				g = Engine.SceneObjects().Where(o => o.transform.parent == parent && o.name == name && o.activeInHierarchy).ElementAtOrDefault(int.Parse(rest[0]) - 1);
				if (g != null && rest.Length > 1) g = g.transform.Find(rest[1])?.gameObject;
			}
			if (g == null) Debug.LogWarning("No active object at " + path);
			return g;
		}

		static void Click(string path)
		{
			var g = Need(path);
			if (g == null) return;
			Kit.Click(g);
			Frames(2);
		}

		static void Type(string path, string text)
		{
			var g = Need(path);
			if (g == null) return;
			Kit.Type(g, text);
			Frames(1);
		}

		/// <summary>The active scene and its active objects, with their texts and state.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			sb.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
			foreach (var root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.activeSelf))
				ShowTree(sb, root.transform, 1);
			return sb.ToString();
		}
		static void ShowTree(StringBuilder sb, Transform t, int depth)
		{
			if (!t.gameObject.activeSelf || t.gameObject.hideFlags == HideFlags.HideInHierarchy) return;
			var state = Kit.Describe(t.gameObject);
			sb.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
			if (state.Length > 0) sb.Append("  ").Append(state);
			sb.AppendLine();
			foreach (Transform c in t) ShowTree(sb, c, depth + 1);
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			Player.Start(Player.CommandLine(args));
			string line;
			while (!Application.quitRequested && (line = Console.In.ReadLine()) != null)
				if (!Player.Execute(line)) break;
			return 0;
		}
	}
}
