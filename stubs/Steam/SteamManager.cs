// Stand-in for the Steam stats and achievements service: keeps stats and unlocked achievements in memory and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class SteamManager
{
	static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
	static readonly HashSet<string> unlocked = new HashSet<string>();

	public static bool IsUnlocked(string achievement) { return unlocked.Contains(achievement); }
	public static int GetStat(string stat) { stats.TryGetValue(stat, out int v); return v; }
	public static void Reset() { stats.Clear(); unlocked.Clear(); }

	public static void SetStat(string stat, int value) { stats[stat] = value; Debug.Log("Steam stat " + stat + " = " + value); }
	public static void IncrementStat(string stat) { SetStat(stat, GetStat(stat) + 1); }
	public static void SetAchievement(string achievement) { if (unlocked.Add(achievement)) Debug.Log("Steam achievement unlocked: " + achievement); }
	public static void SetAchievementProgress(string achievement, string stat, int progress, int max, bool overwrite = false)
	{
		SetStat(stat, overwrite ? progress : Mathf.Max(GetStat(stat), progress));
		if (GetStat(stat) >= max) SetAchievement(achievement);
	}
}
