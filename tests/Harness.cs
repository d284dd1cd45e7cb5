using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts the game through the host's player with a fresh data folder and records the log.</summary>
	public static class Harness
	{
		public static readonly List<string> Log = new List<string>();
		public static string DataPath;

		static Harness()
		{
			Debug.Logged += (type, line) => Log.Add(line);
			// The game reads some data files by paths relative to the project folder, as the player does.
			Directory.SetCurrentDirectory(ProjectFolder());
			AppDomain.CurrentDomain.ProcessExit += (s, e) => RemoveDataFolder();
		}

		/// <summary>Removes the last test's folder: its Data, Saves and PlayerPrefs.</summary>
		static void RemoveDataFolder() { if (DataPath != null && Directory.Exists(Path.GetDirectoryName(DataPath))) Directory.Delete(Path.GetDirectoryName(DataPath), true); }

		static string ProjectFolder([CallerFilePath] string file = "")
		{
			var dir = Path.GetDirectoryName(Path.GetDirectoryName(file));
			if (File.Exists(Path.Combine(dir, "Game.sln"))) return dir;
			var d = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(d.FullName, "Game.sln"))) d = d.Parent;
			return d.FullName;
		}

		public static void Start(string scene = "MainMenu")
		{
			RemoveDataFolder();
			DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "Data");
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
			Log.Clear();
			Player.Start(scene);
		}

		public static void Run(params string[] commands)
		{
			foreach (var c in commands) Player.Execute(c);
		}

		public static string SaveFolder { get { return Path.Combine(DataPath, "..", "Saves"); } }
	}
}
