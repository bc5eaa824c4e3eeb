/*
 * Handles Google Play Games sign-in, leaderboard submission and achievement unlocking through one
 * lazily created instance. The constructor is private, so the only way to get an instance is the
 * static property. Its first read activates PlayGamesPlatform, which then backs
 * UnityEngine.Social.Active for every other call here. Every public method except the two sign-in
 * calls does nothing unless the local user is already authenticated, so a sign-in must have
 * succeeded first. Leaderboard methods keep the best accepted value in PlayerPrefs and submit only
 * values above it. Achievement methods unlock by reporting 100% progress once a caller-supplied
 * count reaches its threshold.
 */
using GooglePlayGames;
using UnityEngine;

public class SocialAPI
{
	/// <summary>
	/// Leaderboard IDs passed to ReportScore. Unlike the achievement IDs below, these are instance
	/// fields rather than constants.
	/// </summary>
	string scoresLeaderBoard = "LEADERBOARD_ID_SCORES";
	string killedEnemiesLeaderBoard = "LEADERBOARD_ID_KILLED_ENEMIES";
	/// <summary>
	/// Used both by ActiveIncrementalAchievement and by id 9 in RequestAchievements.
	/// </summary>
	const string incrementalAchievement = "ACHIEVEMENT_ID_LIKE_A_BOSS";
	const string firstKillAchievement = "ACHIEVEMENT_ID_FIRST_KILL";
	const string shieldProtectorAchievement = "ACHIEVEMENT_ID_SHIELD_PROTECTOR";
	const string bodyAsAWeaponAchievement = "ACHIEVEMENT_ID_BODY_AS_A_WEAPON";
	const string knowTheEnemyAchievement = "ACHIEVEMENT_ID_KNOW_THE_ENEMY";
	const string fastIsBetterAchievement = "ACHIEVEMENT_ID_FAST_IS_BETTER";
	const string survivorAchievement = "ACHIEVEMENT_ID_SURVIVOR";
	const string superPowerAchievement = "ACHIEVEMENT_ID_SUPER_POWER";
	const string youLiveAchievement = "ACHIEVEMENT_ID_YOU_LIVE";
	const string likeABossAchievement = "ACHIEVEMENT_ID_LIKE_A_BOSS";
	const string winnerAchievement = "ACHIEVEMENT_ID_WINNER";
	const string missilesAchievement = "ACHIEVEMENT_ID_MISSILES";
	const string allBombsAchievement = "ACHIEVEMENT_ID_ALL_BOMBS";
	const string rocketsAchievement = "ACHIEVEMENT_ID_ROCKETS";
	const string blueCannonsAchievement = "ACHIEVEMENT_ID_BLUE_CANNONS";
	const string redCannonsAchievement = "ACHIEVEMENT_ID_RED_CANNONS";
	const string itsAliveAchievement = "ACHIEVEMENT_ID_ITS_ALIVE";
	const string fireAchievement = "ACHIEVEMENT_ID_FIRE";
	const string noCarrotsAchievement = "ACHIEVEMENT_ID_NO_CARROTS";
	const string perfectAchievement = "ACHIEVEMENT_ID_PERFECT";
	const string allStarsAchievement = "ACHIEVEMENT_ID_ALL_STARS";


	/// <summary>
	/// Private, so construction and the Activate call happen only through SocialApiProperties.
	/// </summary>
	private SocialAPI ()
	{
		PlayGamesPlatform.Activate();
	}

	/// <summary>
	/// Stays null until SocialApiProperties is first read.
	/// </summary>
	private static SocialAPI socialApiInstance = null;

	/// <summary>
	/// The first read creates the instance and activates the platform. Every later read returns
	/// that same object, so Activate runs once per application run.
	/// </summary>
	public static SocialAPI SocialApiProperties 
	{
		get
		{
			if(socialApiInstance == null)
			{
				socialApiInstance = new SocialAPI();
			}

			return  socialApiInstance;
		}
	}
	
	/// <summary>
	/// Interactive sign-in through Social.Active. The success flag is ignored, so callers learn the
	/// result only by checking authentication later.
	/// </summary>
	public void LogInGPG()
	{
		if(!UnityEngine.Social.Active.localUser.authenticated)
		{
			UnityEngine.Social.Active.localUser.Authenticate((bool success) => 
			{
			});
		}
	}

	/// <summary>
	/// Passing true as the second argument asks the Play Games plugin for a silent sign-in that
	/// shows no UI. A failure is ignored here as well.
	/// </summary>
	public void LogInSilentlyGPG()
	{
		if(!UnityEngine.Social.Active.localUser.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) => 
			{
			}, true);
		}
	}
	
	/// <summary>
	/// When the user is not signed in, this returns without showing anything and without prompting
	/// a sign-in.
	/// </summary>
	public void ShowLeaderboard()
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			UnityEngine.Social.Active.ShowLeaderboardUI();
		}
	}
	
	public void ShowAchievements()
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			UnityEngine.Social.Active.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so the first positive score is always sent,
	/// while zero or negative scores never are. The stored best changes only in the success
	/// callback. Example: stored 1200, score 1500 is reported and 1500 is saved on success; a later
	/// 1400 is skipped. If a report fails, the old value stays, so the next higher score is sent
	/// again.
	/// </summary>
	public void SendScoresLeaderboard(int scoreInGame)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(scoreInGame > UnityEngine.PlayerPrefs.GetInt("GetScoreGPG"))
			{
				UnityEngine.Social.Active.ReportScore(scoreInGame, scoresLeaderBoard, (bool success) => 
				{
					if(success)
					{
						UnityEngine.PlayerPrefs.SetInt("GetScoreGPG", scoreInGame);
					}
				});
			}
		}
	}

	/// <summary>
	/// Same best-value rule as SendScoresLeaderboard, but it tracks its own PlayerPrefs key.
	/// </summary>
	public void SendKilledEnemiesLeaderboard(int countKilledEnemies)
	{

		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countKilledEnemies > UnityEngine.PlayerPrefs.GetInt("GetKilledEnemies"))
			{
				Social.Active.ReportScore(countKilledEnemies, killedEnemiesLeaderBoard, (bool success) => 
				{
					if(success)
					{
						UnityEngine.PlayerPrefs.SetInt("GetKilledEnemies", countKilledEnemies);
					}
				});
			}
		}

	}

	/// <summary>
	/// Uses the Play Games-specific IncrementAchievement, because the plain Social.Active interface
	/// has no increment call. achievementProgress is added as a number of steps, not as a
	/// percentage.
	/// </summary>
	public void ActiveIncrementalAchievement(int achievementProgress)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(incrementalAchievement, achievementProgress, (bool success) => 
			{
			});
		}
	}

	/// <summary>
	/// Maps ids 1 to 11 to fixed achievements and reports each as fully complete. Any other id does
	/// nothing. The checks are separate ifs, but the ids are distinct, so at most one report is
	/// sent per call.
	/// </summary>
	public void RequestAchievements(int idAchievement)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(idAchievement == 1)
			{
				UnityEngine.Social.Active.ReportProgress(firstKillAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 2)
			{
				UnityEngine.Social.Active.ReportProgress(shieldProtectorAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 3)
			{
				UnityEngine.Social.Active.ReportProgress(bodyAsAWeaponAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 4)
			{
				UnityEngine.Social.Active.ReportProgress(knowTheEnemyAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 5)
			{
				UnityEngine.Social.Active.ReportProgress(fastIsBetterAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 6)
			{
				UnityEngine.Social.Active.ReportProgress(survivorAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 7)
			{
				UnityEngine.Social.Active.ReportProgress(superPowerAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 8)
			{
				UnityEngine.Social.Active.ReportProgress(youLiveAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 9)
			{
				UnityEngine.Social.Active.ReportProgress(incrementalAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 10)
			{
				UnityEngine.Social.Active.ReportProgress(winnerAchievement, 100.0f, (bool success) => 
				{
				});
			}

			if(idAchievement == 11)
			{
				UnityEngine.Social.Active.ReportProgress(missilesAchievement, 100.0f, (bool success) => 
				{
				});
			}

		}
	}

	/// <summary>
	/// The threshold depends on the loaded scene: Level_1 needs 15 bombs, Level_2 needs 7, and
	/// Level_3 needs 12. In any other scene, nothing is reported. Example: 7 bombs in Level_2
	/// unlocks the achievement, but 7 in Level_1 does not.
	/// </summary>
	public void AllBombsAchievement(int countBombs)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(Application.loadedLevelName == "Level_1" && countBombs >= 15)
			{
				UnityEngine.Social.Active.ReportProgress(allBombsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}

			if(Application.loadedLevelName == "Level_2" && countBombs >= 7)
			{
				UnityEngine.Social.Active.ReportProgress(allBombsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}

			if(Application.loadedLevelName == "Level_3" && countBombs >= 12)
			{
				UnityEngine.Social.Active.ReportProgress(allBombsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}

		}
	}

	/// <summary>
	/// Unlocks at 25 or more rockets. The methods below follow the same pattern: a single threshold
	/// on the count, checked on each call, with the report repeated on every call that meets it.
	/// </summary>
	public void RocketsAchievement(int countRockets)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countRockets >= 25)
			{
				UnityEngine.Social.Active.ReportProgress(rocketsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// Threshold of 50 or more.
	/// </summary>
	public void BlueAchievement(int countBlue)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countBlue >= 50)
			{
				UnityEngine.Social.Active.ReportProgress(blueCannonsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	public void RedAchievement(int countRed)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countRed >= 25)
			{
				UnityEngine.Social.Active.ReportProgress(redCannonsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// Threshold of 3 or more.
	/// </summary>
	public void ItsAliveAchievement(int countLives)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countLives >= 3)
			{
				UnityEngine.Social.Active.ReportProgress(itsAliveAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// Threshold of 4 or more.
	/// </summary>
	public void FireAchievement(int countLetters)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countLetters >= 4)
			{
				UnityEngine.Social.Active.ReportProgress(fireAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// This is a lower bound, unlike the others: a count of zero (or a negative count) unlocks the
	/// achievement.
	/// </summary>
	public void NoCarrotsAchievement(int countCarrots)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countCarrots <= 0)
			{
				UnityEngine.Social.Active.ReportProgress(noCarrotsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// Unlocks only when countHits is zero or less.
	/// </summary>
	public void ItsPerfectAchievement(int countHits)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countHits <= 0)
			{
				UnityEngine.Social.Active.ReportProgress(perfectAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}

	/// <summary>
	/// Threshold of 200 or more.
	/// </summary>
	public void AllStarsAchievement(int countStars)
	{
		if(UnityEngine.Social.Active.localUser.authenticated)
		{
			if(countStars >= 200)
			{
				UnityEngine.Social.Active.ReportProgress(allStarsAchievement, 100.0f, (bool success) => 
				{
				});
				 
			}
		}
	}
}
