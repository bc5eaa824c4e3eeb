/*
 * Runs the end-of-run flow from game state each frame. During play, it passes ScoreCounter's
 * running counts to achievements. In WAITING, it counts down a revive offer backed by an ad: a
 * finished ad leads to REVIVING, while timeout, refusal, skip or failure leads to GAME_OVER.
 * REVIVING counts down 5 seconds and then restores ScoreCounter.lastGameState. GAME_OVER fills the
 * result texts, submits scores once per scene via rankingSent, and handles the result buttons,
 * which signal a press with canDo == 1 and are reset to 0 here.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour 
{

	private ScoreCounter scoreCounter;
	public AdManager adManager;

	/// <summary>
	/// Used in pairs i and i + 4 that act the same: 0/4 go to the start menu, 1/5 restart, 2/6
	/// start a social login, and 3/7 load the next level.
	/// </summary>
	public TouchButton[] gameOverButtons;
	public GameObject loseObjects;
	public GameObject winObjects;

	/// <summary>
	/// Holds two copies of the same four values: indices 0–3 and 4–7 each show score, eggs, best
	/// score and bonus.
	/// </summary>
	public TextMesh[] ShowTextRanking;
	public GameObject[] bonusImgs;

	public GameObject player;
	public TextMesh showTimeToGameOVer;
	/// <summary>
	/// Seconds left to accept a revive. ScoreCounter also resets this to 11.03 just before
	/// switching to WAITING, and the "F0" format shows it first as 11.
	/// </summary>
	[HideInInspector]public float curretTimeToGameOver;

	public TouchButton yesButton;
	public TouchButton noButton;

	public GameObject reviveObjects;
	public GameObject reviveParticle;
	[HideInInspector]public float curretTimeToRevive;
	public TextMesh showTimeToRevive;
	public GameObject fadeRevive;
	bool rankingSent;

	void Start()
	{
		scoreCounter = GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>();
		showTimeToGameOVer.GetComponent<Renderer>().sortingOrder = 9;

		loseObjects.SetActive(false);
		winObjects.SetActive(false);

		gameOverButtons[3].gameObject.SetActive(false);
		gameOverButtons[7].gameObject.SetActive(false);

		reviveObjects.SetActive(false);
		reviveParticle.SetActive(false);
		curretTimeToGameOver = 11.03f;

		showTimeToRevive.renderer.enabled = false;
	}

	void Update()
	{
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			SocialAPI.SocialApiProperties.AllBombsAchievement(scoreCounter.countBombs);
			SocialAPI.SocialApiProperties.BlueAchievement(scoreCounter.countBlue);
			SocialAPI.SocialApiProperties.RedAchievement(scoreCounter.countRed);
			SocialAPI.SocialApiProperties.RocketsAchievement(scoreCounter.countRocket);
			SocialAPI.SocialApiProperties.FireAchievement(scoreCounter.countLetters);
			SocialAPI.SocialApiProperties.AllStarsAchievement(scoreCounter.countStars);
		}

		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.WAITING)
		{
			fadeRevive.SetActive(false);
			// Reset on every WAITING frame, so REVIVING always starts its countdown from 5.
			curretTimeToRevive = 5;
			curretTimeToGameOver -= Time.deltaTime;
			showTimeToGameOVer.text = curretTimeToGameOver.ToString("F0");
			reviveObjects.SetActive(true);

			// Setting CountAd to 1 matters because ScoreCounter only offers a revive when CountAd
			// is 0, so this stops another offer from following straight away.
			if(yesButton.canDo == 1)
			{
				adManager.ShowAd();
				showTimeToGameOVer.renderer.enabled = false;
				PlayerPrefs.SetInt("CountAd", 1);
				yesButton.canDo = 0;
			}

			if(curretTimeToGameOver <= 0 || noButton.canDo == 1)
			{
				reviveObjects.SetActive(false);
				GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
				noButton.canDo = 0;
			}

			// A finished ad revives the player: the sprite and ear renderers are shown again, and
			// CountLife is stored as 1 and CountHit as 2. The ad flags are cleared so the next
			// frame does not act on them again.
			if(adManager.adFinished)
			{
				if(player != null)
				{
					player.GetComponentInChildren<SpriteRenderer>().enabled = true;
					player.GetComponent<PlayerBehaviour>().rabbitEar.enabled = true;
				}

				SoundManager.PlaySound(SoundState.REVIVING);
				reviveObjects.SetActive(false);
				fadeRevive.SetActive(true);
				PlayerPrefs.SetInt("CountLife", 1);
				PlayerPrefs.SetInt("CountHit", 2);
				adManager.adFinished = false;
				reviveParticle.SetActive(true);
				GameController.GameControllerProperties.SwitchGameState(GameState.REVIVING);
			}

			else if(adManager.adSkipped || adManager.adFailed)
			{
				reviveObjects.SetActive(false);
				adManager.adSkipped = false;
				adManager.adFailed = false;
				GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
			}
		}

	
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.REVIVING)
		{
			// Reaching 0 re-enables the player's collider. The state then returns to whichever
			// play or boss state ScoreCounter recorded when lives ran out.
			curretTimeToRevive -= Time.deltaTime;

			if(!showTimeToRevive.renderer.enabled)
			{
				showTimeToRevive.renderer.enabled = true;
			}

			showTimeToRevive.text = curretTimeToRevive.ToString("F0");

			if(curretTimeToRevive <= 0)
			{
				if(showTimeToRevive.renderer.enabled)
				{
					showTimeToRevive.renderer.enabled = false;
				}
				player.GetComponentInChildren<BoxCollider2D>().enabled = true;
	
				reviveParticle.SetActive(false);
				GameController.GameControllerProperties.SwitchGameState(scoreCounter.lastGameState);
			}
		}


		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
		{
			
			// These texts are rewritten every frame in GAME_OVER, so a new best saved by SaveScore
			// appears from the next frame on.
			ShowTextRanking[0].text = scoreCounter.score.ToString();
			ShowTextRanking[4].text = scoreCounter.score.ToString();
			
			ShowTextRanking[1].text = scoreCounter.countChocolateEggs.ToString();
			ShowTextRanking[5].text = scoreCounter.countChocolateEggs.ToString();
			
			ShowTextRanking[2].text = PlayerPrefs.GetInt("GetScore").ToString();
			ShowTextRanking[6].text = PlayerPrefs.GetInt("GetScore").ToString();
			
			ShowTextRanking[3].text = "+" + scoreCounter.bonus.ToString();
			ShowTextRanking[7].text = "+" + scoreCounter.bonus.ToString();

			// The lose branch applies when no lives remain. rankingSent makes the save and
			// submissions happen only once, and the lose panel appears after a 1-second Invoke.
			if(PlayerPrefs.GetInt("CountLife") <= 0 && !rankingSent)
			{
				
				rankingSent = true;
				SaveScore(scoreCounter.score);
				SocialAPI.SocialApiProperties.SendScoresLeaderboard (scoreCounter.score);
				SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);

				Invoke("ShowRankingLoseObjects", 1f);
			}

			else if(Application.loadedLevelName == "Level_1" && !rankingSent)
			{
				if(FindObjectOfType<BossLevel_1Behaviour>().countHit >= 101)
				{
					rankingSent = true;
					ShowRankingWinObjects();
					
					SaveScore(scoreCounter.score);
					SocialAPI.SocialApiProperties.SendScoresLeaderboard (scoreCounter.score);
					SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);

					gameOverButtons[3].gameObject.SetActive(true);
					gameOverButtons[7].gameObject.SetActive(true);

					SocialAPI.SocialApiProperties.NoCarrotsAchievement(scoreCounter.countCarrots);
					SocialAPI.SocialApiProperties.ItsAliveAchievement(PlayerPrefs.GetInt("CountLife"));
					SocialAPI.SocialApiProperties.ItsPerfectAchievement(PlayerPrefs.GetInt("CountHit"));
				}
			}

			else if(Application.loadedLevelName == "Level_2" && !rankingSent)
			{
				if(FindObjectOfType<BossLevel_2Behaviour>().countHit >= 130)
				{
					rankingSent = true;
					ShowRankingWinObjects();
					
					SaveScore(scoreCounter.score);
					SocialAPI.SocialApiProperties.SendScoresLeaderboard (scoreCounter.score);
					SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);

					gameOverButtons[3].gameObject.SetActive(true);
					gameOverButtons[7].gameObject.SetActive(true);

					SocialAPI.SocialApiProperties.NoCarrotsAchievement(scoreCounter.countCarrots);
					SocialAPI.SocialApiProperties.ItsAliveAchievement(PlayerPrefs.GetInt("CountLife"));
					SocialAPI.SocialApiProperties.ItsPerfectAchievement(PlayerPrefs.GetInt("CountHit"));
				}
			}

			else if(Application.loadedLevelName == "Level_3" && !rankingSent)
			{
				if(FindObjectOfType<BossLevel_3Behaviour>().countHit >= 150)
				{
					rankingSent = true;
					ShowRankingWinObjects();
					
					SaveScore(scoreCounter.score);
					SocialAPI.SocialApiProperties.SendScoresLeaderboard (scoreCounter.score);
					SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);
					
					SocialAPI.SocialApiProperties.NoCarrotsAchievement(scoreCounter.countCarrots);
					SocialAPI.SocialApiProperties.ItsAliveAchievement(PlayerPrefs.GetInt("CountLife"));
					SocialAPI.SocialApiProperties.ItsPerfectAchievement(PlayerPrefs.GetInt("CountHit"));

				}
			}

			// Invoke calls the loader by its name string, so renaming a loader method silently
			// breaks this.
			if(gameOverButtons[0].canDo == 1 || gameOverButtons[4].canDo == 1)
			{
				SoundManager.PlaySound(SoundState.BUTTON_CLIC);

				for (int i = 0; i < ShowTextRanking.Length; i++) 
				{
					ShowTextRanking[i].renderer.enabled = false;
				}

				AdMobController.AdMobControllerProperties.DestroyBanner();
				Invoke("LoadSceneStartMenu", .3f);
			
				// Flips CountAd between 0 and 1 on each leave, restart or next-level press. Since
				// ScoreCounter needs 0 to offer a revive, the offer can come up on alternating
				// runs.
				if(PlayerPrefs.GetInt("CountAd") == 0)
				{
					PlayerPrefs.SetInt("CountAd", 1);
				}

				else if(PlayerPrefs.GetInt("CountAd") == 1)
				{
					PlayerPrefs.SetInt("CountAd", 0);
				}

				gameOverButtons[0].canDo = 0;
				gameOverButtons[4].canDo = 0;
			}

			if(gameOverButtons[1].canDo == 1 || gameOverButtons[5].canDo == 1)
			{
				for (int i = 0; i < ShowTextRanking.Length; i++) 
				{
					ShowTextRanking[i].renderer.enabled = false;
				}

				AdMobController.AdMobControllerProperties.DestroyBanner();
				SoundManager.PlaySound(SoundState.BUTTON_CLIC);
				// Restarting clears the stored hit count; the other exits leave it as it is.
				PlayerPrefs.SetInt("CountHit", 0);
				Invoke("LoadRestartGame", .3f);

				if(PlayerPrefs.GetInt("CountAd") == 0)
				{
					PlayerPrefs.SetInt("CountAd", 1);
				}
				
				else if(PlayerPrefs.GetInt("CountAd") == 1)
				{
					PlayerPrefs.SetInt("CountAd", 0);
				}

				gameOverButtons[1].canDo = 0;
				gameOverButtons[5].canDo = 0;
			}

			if(gameOverButtons[2].canDo == 1 || gameOverButtons[6].canDo == 1)
			{
				SoundManager.PlaySound(SoundState.BUTTON_CLIC);
				
				FacebookBehaviour.FacebookBehaviourProperties.FacebookLogin();
				gameOverButtons[2].canDo = 0;
				gameOverButtons[6].canDo = 0;
			}

			if(gameOverButtons[3].canDo == 1 || gameOverButtons[7].canDo == 1)
			{
				for (int i = 0; i < ShowTextRanking.Length; i++) 
				{
					ShowTextRanking[i].renderer.enabled = false;
				}

				AdMobController.AdMobControllerProperties.DestroyBanner();
				SoundManager.PlaySound(SoundState.BUTTON_CLIC);
				Invoke("LoadSceneNextLevel", .3f);

				if(PlayerPrefs.GetInt("CountAd") == 0)
				{
					PlayerPrefs.SetInt("CountAd", 1);
				}
				
				else if(PlayerPrefs.GetInt("CountAd") == 1)
				{
					PlayerPrefs.SetInt("CountAd", 0);
				}

				gameOverButtons[3].canDo = 0;
				gameOverButtons[7].canDo = 0;
			}
		}
	}

	void ShowRankingWinObjects()
	{
		winObjects.SetActive(true);
		AdMobController.AdMobControllerProperties.ShowBanner();
	}

	void ShowRankingLoseObjects()
	{
		loseObjects.SetActive(true);
		AdMobController.AdMobControllerProperties.ShowBanner();
	}

	void LoadSceneStartMenu()
	{
		// Lives are reset to 3 before leaving, because ScoreCounter reads CountLife in Start.
		PlayerPrefs.SetInt("CountLife", 3);
		
		Application.LoadLevel("Start_Menu");
		GameController.GameControllerProperties.SwitchGameState(GameState.START_MENU);
	}

	void LoadRestartGame()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
		PlayerPrefs.SetInt("CountLife", 3);

		Application.LoadLevel("Level_1");
	}

	/// <summary>
	/// Only Level_1 and Level_2 have a next scene; from any other scene, only the state change
	/// happens.
	/// </summary>
	void LoadSceneNextLevel()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);

		if(Application.loadedLevelName == "Level_1")
		{
			Application.LoadLevel("Level_2");
		}

		else if(Application.loadedLevelName == "Level_2")
		{
			Application.LoadLevel("Level_3");
		}
	}

	/// <summary>
	/// Keeps the maximum. For example, if 500 is stored, a score of 420 leaves it unchanged and 600
	/// replaces it. A missing key reads as 0.
	/// </summary>
	public void SaveScore(int scoreInGame)
	{
		if(scoreInGame > PlayerPrefs.GetInt("GetScore"))
		{
			PlayerPrefs.SetInt("GetScore", scoreInGame);
		}
	}
}
