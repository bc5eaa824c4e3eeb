// Stand-in for UnityEngine's Social API: the platform interfaces and Social.Active, by default a local platform that never signs in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	// The default platform: its user is never signed in and every call only prints (and calls back false).
	public class LocalPlatform : ISocialPlatform
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Local social platform: sign-in not available");
				if (callback != null)
				{
					callback(false);
				}
			}
		}

		private readonly ILocalUser user = new LocalUser();

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Local social platform: no leaderboard UI");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Local social platform: no achievements UI");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Local social platform: score " + score + " for " + board + " not reported");
			if (callback != null)
			{
				callback(false);
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Local social platform: progress " + progress + " for " + achievementID + " not reported");
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.LocalPlatform();
	}
}
