// Stand-in for the achievements and leaderboards service (OpenFeint): one state shared by every
// facade; Init initialises and signs in; it keeps the achievements unlocked and each board's best
// score, and returns them as Java lists; dashboards print.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OpenFeintFacade
{
	const string Player = "Player";
	static bool initialized;
	static readonly List<int> unlocked = new List<int>();
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public void Init(string appName, string productKey, string productSecret, string appId, int options)
	{
		initialized = true;
		Console.WriteLine("[openfeint] " + appName + ": signed in as " + Player);
	}

	public bool isInitialized() { return initialized; }

	public bool isUserLoggedIn() { return initialized; }

	public void UnlockAchievement(int achievementId)
	{
		if (unlocked.Contains(achievementId))
			return;
		unlocked.Add(achievementId);
		Console.WriteLine("[openfeint] achievement unlocked: " + achievementId);
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		Console.WriteLine("[openfeint] score " + score + " submitted to board " + leaderboardId);
		if (!best.TryGetValue(leaderboardId, out long old) || score > old)
			best[leaderboardId] = score;
	}

	/// <summary>The board's entries, best first: each with "score" and a "user" with a "name".</summary>
	public AndroidJavaObject GetHighScoresFromLeaderBoardId(string leaderboardId)
	{
		var entries = new List<object>();
		if (best.TryGetValue(leaderboardId, out long score))
			entries.Add(new Dictionary<string, object> { { "score", score }, { "user", new Dictionary<string, object> { { "name", Player } } } });
		return new AndroidJavaObject(entries);
	}

	/// <summary>The unlocked achievements: each with "resourceID", "title", "description" and "isUnlocked".</summary>
	public AndroidJavaObject GetAchievements()
	{
		return new AndroidJavaObject(unlocked.Select(id => (object)new Dictionary<string, object>
		{
			{ "resourceID", id.ToString() }, { "title", "Achievement " + id }, { "description", "Unlocked" }, { "isUnlocked", true }
		}).ToList());
	}

	public void LaunchAchievements() { Console.WriteLine("[openfeint] achievements dashboard"); }

	public void LaunchLeaderboards() { Console.WriteLine("[openfeint] leaderboards dashboard"); }

	public void OpenDashboard() { Console.WriteLine("[openfeint] dashboard"); }
}
