/*
 * Stand-in for the Google Play Games plug-in, not the plug-in: no sign-in service is reached.
 * Authenticate signs a local player in; achievement progress and leaderboard scores are kept in
 * memory for the run; each call is logged when DebugLogEnabled is set and answers its callback,
 * and the UI calls print what they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled;
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		bool signedIn;
		string defaultBoard;

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		static void Log(string message)
		{
			if (DebugLogEnabled) Debug.Log("PlayGames: " + message);
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Log("signed in");
			callback(true);
		}

		public void SignOut()
		{
			signedIn = false;
			Log("signed out");
		}

		public void SetDefaultLeaderboardForUI(string id) { defaultBoard = id; }

		bool Answer(string call, Action<bool> callback)
		{
			Log(call + (signedIn ? "" : " refused: not signed in"));
			callback(signedIn);
			return signedIn;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			double old;
			achievements.TryGetValue(achievementID, out old);
			if (Answer("ReportProgress " + achievementID + " " + progress, callback))
				achievements[achievementID] = Math.Max(old, progress);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			double old;
			achievements.TryGetValue(achievementID, out old);
			if (Answer("IncrementAchievement " + achievementID + " " + steps, callback))
				achievements[achievementID] = old + steps;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long old;
			scores.TryGetValue(board, out old);
			if (Answer("ReportScore " + score + " " + board, callback))
				scores[board] = Math.Max(old, score);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames UI: achievements " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value)));
		}

		public void ShowLeaderboardUI() { ShowLeaderboardUI(defaultBoard); }

		public void ShowLeaderboardUI(string id)
		{
			long best;
			Debug.Log("PlayGames UI: leaderboard " + id + (scores.TryGetValue(id ?? "", out best) ? " best " + best : " empty"));
		}
	}
}
