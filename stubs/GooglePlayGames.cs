// Stand-in for the Google Play Games plugin: a social platform that signs the user in and records the scores, achievements and screens it is sent.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private class PlayGamesUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				// Sign-in always succeeds at once and calls back with true, unlike the real
				// plugin, which signs in asynchronously and can fail or be cancelled.
				authenticated = true;
				UnityEngine.Debug.Log("Play Games user signed in");
				if (callback != null)
				{
					callback(true);
				}
			}
		}

		private static PlayGamesPlatform instance;

		private readonly PlayGamesUser user = new PlayGamesUser();

		public List<string> ReportedAchievements { get; } = new List<string>();
		public List<KeyValuePair<string, long>> ReportedScores { get; } = new List<KeyValuePair<string, long>>();
		public List<KeyValuePair<string, int>> Increments { get; } = new List<KeyValuePair<string, int>>();
		public List<string> OpenedScreens { get; } = new List<string>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		private PlayGamesPlatform()
		{
		}

		public static void Activate()
		{
			UnityEngine.Social.Active = Instance;
			UnityEngine.Debug.Log("Play Games platform activated");
		}

		// For tests: a new instance (signed out, nothing recorded), which stays the active platform if this one was.
		public static void Reset()
		{
			bool active = UnityEngine.Social.Active == instance;
			instance = null;
			if (active)
			{
				UnityEngine.Social.Active = Instance;
			}
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			UnityEngine.Debug.Log(silent ? "Play Games silent sign-in" : "Play Games sign-in");
			user.Authenticate(callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!Check("progress for " + achievementID, callback))
			{
				return;
			}
			// Records the report locally and calls back with true without contacting the Play
			// Games services, which the real plugin does.
			ReportedAchievements.Add(achievementID);
			UnityEngine.Debug.Log("Play Games achievement " + achievementID + " progress " + progress);
			Done(callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Check("score for " + board, callback))
			{
				return;
			}
			ReportedScores.Add(new KeyValuePair<string, long>(board, score));
			UnityEngine.Debug.Log("Play Games score " + score + " reported to " + board);
			Done(callback);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			if (!Check("increment for " + id, callback))
			{
				return;
			}
			Increments.Add(new KeyValuePair<string, int>(id, steps));
			UnityEngine.Debug.Log("Play Games achievement " + id + " incremented by " + steps);
			Done(callback);
		}

		public void ShowLeaderboardUI()
		{
			// Only records the screen's name, whereas the real plugin opens Google's leaderboard
			// screen.
			OpenedScreens.Add("Leaderboard");
			UnityEngine.Debug.Log("Play Games leaderboard UI opened");
		}

		public void ShowAchievementsUI()
		{
			OpenedScreens.Add("Achievements");
			UnityEngine.Debug.Log("Play Games achievements UI opened");
		}

		// Reports need a signed-in user; otherwise nothing is recorded and the callback gets false.
		private bool Check(string what, Action<bool> callback)
		{
			if (user.authenticated)
			{
				return true;
			}
			UnityEngine.Debug.Log("Play Games not signed in, " + what + " not reported");
			if (callback != null)
			{
				callback(false);
			}
			return false;
		}

		private static void Done(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}
