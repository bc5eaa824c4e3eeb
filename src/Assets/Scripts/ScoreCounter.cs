/*
 * Holds the run's score and public pickup counters, which RankingManager reads. Each frame it
 * refreshes the HUD, shows life icons from the stored CountLife, and spawns an extra-life pickup
 * at one life in levels 2 and 3. When lives reach 0, it either offers a revive by switching to
 * WAITING or ends the run. Score passes between levels through the ScoreNextLevel preference, and
 * a web request at startup sets connected, which is one condition for the revive offer.
 */
using UnityEngine;
using System.Collections;

public class ScoreCounter : MonoBehaviour 
{

	public int score = 0;
	public int countKilledEnemies;

	
	[HideInInspector]public int countBombs;
	[HideInInspector]public int countBlue;
	[HideInInspector]public int countRed;
	[HideInInspector]public int countRocket;
	[HideInInspector]public int countLetters;
	[HideInInspector]public int countCarrots; 
	[HideInInspector]public int countStars; 
	[HideInInspector]public int countChocolateEggs; 
	[HideInInspector]public int countChocolateEggsSpecialBar; 
	[HideInInspector]public int countLife;
	[HideInInspector]public int bestScore = 0;

	public TextMesh showScore;
	public TextMesh showBestScore;
	public TextMesh showChocolateEggs;

	/// <summary>
	/// Assumed to hold at least three icons. Icon 0 is hidden first and icon 2 last.
	/// </summary>
	public GameObject[] life;

	public RankingManager rankingManager;

	public GameObject joystick;

	public int bonus;

	public GameObject GUIGame;
	
	
	public GameObject extraLife;
	/// <summary>
	/// Each flag allows one spawn per scene load: the first covers PLAY in levels 2 and 3, and the
	/// second covers the level 3 boss fight.
	/// </summary>
	private bool canInstantiateExtraLife = true;
	private bool canInstantiateExtraLifeBoss_3 = true;

	private WWW www;
	private bool connected;
	
	/// <summary>
	/// The play or boss state that was active when lives ran out. RankingManager switches back to
	/// it after a revive.
	/// </summary>
	[HideInInspector]public GameState lastGameState;

	
	void Start () 
	{	
		www = new WWW("https://www.google.com");
		// Runs once per scene. connected stays false if the request returns an error.
		StartCoroutine(CheckConnection());
		
		showScore.text = score.ToString();
		showBestScore.text = PlayerPrefs.GetInt("GetScore").ToString();

		countLife = PlayerPrefs.GetInt("CountLife");

		// Levels 2 and 3 start from the score saved at the previous boss's death.
		if(Application.loadedLevelName == "Level_2")
		{
			score += PlayerPrefs.GetInt("ScoreNextLevel");
		}
		else if(Application.loadedLevelName == "Level_3")
		{
			score += PlayerPrefs.GetInt("ScoreNextLevel");
		}
	}
	
	void Update () 
	{	
		// Written on every BOSS_DEATH frame in levels 1 and 2, so the stored value matches the
		// final score.
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			if(Application.loadedLevelName == "Level_1")
			{
				PlayerPrefs.SetInt("ScoreNextLevel", score);
			}
			else if(Application.loadedLevelName == "Level_2")
			{
				PlayerPrefs.SetInt("ScoreNextLevel", score);
			}
		}

		// Maps lives to icons: 3 shows all, 2 hides icon 0, 1 hides icons 0 and 1, and 0 or fewer
		// hides all. Any value above 3 matches no branch, and the icons stay as they were.
		if(PlayerPrefs.GetInt("CountLife") == 3)
		{
			for (int i = 0; i < life.Length; i++)
			{
				life[i].SetActive(true);
			}
		}
		
		else if(PlayerPrefs.GetInt("CountLife") == 2)
		{
			life[0].SetActive(false);
			life[1].SetActive(true);
			life[2].SetActive(true);
		}
		
		else if(PlayerPrefs.GetInt("CountLife") == 1)
		{
			life[0].SetActive(false);
			life[1].SetActive(false);
			life[2].SetActive(true);
		}
		
		else if(PlayerPrefs.GetInt("CountLife") <= 0)
		{
			for (int i = 0; i < life.Length; i++)
			{
				life[i].SetActive(false);
			}
		}

		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
		{
			if(PlayerPrefs.GetInt("CountLife") == 1 && canInstantiateExtraLife && Application.loadedLevelName == "Level_2")
			{
				Instantiate(extraLife);
				canInstantiateExtraLife = false;
			}

			if(PlayerPrefs.GetInt("CountLife") == 1 && canInstantiateExtraLife && Application.loadedLevelName == "Level_3")
			{
				Instantiate(extraLife);
				canInstantiateExtraLife = false;
			}
		}	

		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			if(PlayerPrefs.GetInt("CountLife") == 1 && canInstantiateExtraLifeBoss_3 && Application.loadedLevelName == "Level_3")
			{
				Instantiate(extraLife);
				canInstantiateExtraLifeBoss_3 = false;
			}
		}

		if(PlayerPrefs.GetInt("CountLife") <= 0)
		{
			SocialAPI.SocialApiProperties.SendScoresLeaderboard (score);
			SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(countKilledEnemies);
		}

		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.REVIVING
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{

			joystick.SetActive(true);
			showScore.text = score.ToString();
			showChocolateEggs.text = countChocolateEggs.ToString();

			// A revive is offered only if CountAd is 0, the connection check succeeded and an ad
			// is ready; otherwise the run ends at once. In REVIVING, none of the four checks below
			// match, so lastGameState keeps its earlier value.
			if(PlayerPrefs.GetInt("CountLife") <= 0)
			{
				if(PlayerPrefs.GetInt("CountAd") == 0 && connected && FindObjectOfType<AdManager>().CheckIsReady())
				{	
					if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
					{
						lastGameState = GameState.PLAY;
					}
					if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
					{
						lastGameState = GameState.BOSS_LEVEL_1;
					}
					if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
					{
						lastGameState = GameState.BOSS_LEVEL_2;
					}
					if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
					{
						lastGameState = GameState.BOSS_LEVEL_3;
					}

					// Resets RankingManager's revive countdown so every WAITING period starts from
					// the full time.
					FindObjectOfType<RankingManager>().curretTimeToGameOver = 11.03f;
					GameController.GameControllerProperties.SwitchGameState(GameState.WAITING);
				}
				
				else
				{
					GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
				}

				joystick.SetActive(false);
			}
		}

		else if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
		{
			joystick.SetActive(false);	
			GUIGame.gameObject.SetActive(false);
			for (int i = 0; i < life.Length; i++)
			{
				life[i].SetActive(false);
			}
		}

		else if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_COME_IN)
		{
			joystick.SetActive(false);
		}
	}
	
	IEnumerator CheckConnection () 
	{
		yield return www;
		
		// A non-null error leaves connected false.
		if(www.error != null) 
		{
			print("faild to connect to internet, trying after 2 seconds."); 
		} 
		
		else 
		{
			print("connected to internet");
			connected = true;
		}
	}
}
