/*
 * Crossfades three background tracks according to the game state, checked every frame. During
 * BOSS_COME_IN, track 0 fades out and track 1 fades in. During a boss level, once the boss's hit
 * count passes a per-level threshold, track 1 fades out and track 2 fades in. The three volume
 * fields hold each fade's running level and are copied into the matching AudioSource. On GAME_OVER
 * or BOSS_DEATH, all three track objects are deactivated.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public BossBehaviourBase boss;
	public GameObject[] gameSounds;

	/// <summary>
	/// Running volume of track 1, starting from the inspector value. FadeInBoss raises it during
	/// BOSS_COME_IN and FadeOutAlmost lowers it late in the boss fight, so both fades share this
	/// one field.
	/// </summary>
	public float bossSoundVolume;
	public float bossAlmostDiyngSoundVolume;
	/// <summary>
	/// Starts at 1 and is only ever lowered, by FadeOutBoss.
	/// </summary>
	public float gameSoundVolume = 1;

	void Update () 
	{

		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			gameSounds[0].SetActive(false);
			gameSounds[1].SetActive(false);
			gameSounds[2].SetActive(false);
		}

		else if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_COME_IN)
		{
			FadeOutBoss();
		
			// Handoff point for track 0. At 0.2 per second from 1, reaching 0.3 takes about 3.5
			// seconds. After track 0 is disabled here, FadeOutBoss's enabled check stops it, and
			// only FadeInBoss keeps running each frame.
			if(gameSoundVolume <= 0.3f)
			{
				gameSounds[0].GetComponent<AudioSource>().volume = 0;
				gameSounds[0].GetComponent<AudioSource>().enabled = false;
				gameSounds[1].GetComponent<AudioSource>().enabled = true;

				FadeInBoss();
			}
		}

		else if(GameController.GameControllerProperties.GetCurrentGameState()== GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState()== GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState()== GameState.BOSS_LEVEL_3)
		{
			// Each branch needs both the scene name and the matching boss state. The hit
			// thresholds are 95, 125 and 120 for levels 1 to 3.
			if(Application.loadedLevelName == "Level_1" && boss.countHit >= 95 && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
			{
				FadeOutAlmost();
				
				// Track 1 fades from its current level down to 0.6, which takes 2 seconds from
				// 1.0. It is then muted and disabled, so FadeOutAlmost stops, and FadeInAlmost
				// raises track 2 by 0.3 per second until it reaches 1.
				if(bossSoundVolume <= 0.6f)
				{
					gameSounds[1].GetComponent<AudioSource>().volume = 0;
					gameSounds[1].GetComponent<AudioSource>().enabled = false;
					gameSounds[2].GetComponent<AudioSource>().enabled = true;
					
					FadeInAlmost();
				}
			}

			if(Application.loadedLevelName == "Level_2" && boss.countHit >= 125 && GameController.GameControllerProperties.GetCurrentGameState()== GameState.BOSS_LEVEL_2)
			{
				FadeOutAlmost();
				
				if(bossSoundVolume <= 0.6f)
				{
					gameSounds[1].GetComponent<AudioSource>().volume = 0;
					gameSounds[1].GetComponent<AudioSource>().enabled = false;
					gameSounds[2].GetComponent<AudioSource>().enabled = true;
					
					FadeInAlmost();
				}
			}

			if(Application.loadedLevelName == "Level_3" && boss.countHit >= 120 && GameController.GameControllerProperties.GetCurrentGameState()== GameState.BOSS_LEVEL_3)
			{
				FadeOutAlmost();
				
				if(bossSoundVolume <= 0.6f)
				{
					gameSounds[1].GetComponent<AudioSource>().volume = 0;
					gameSounds[1].GetComponent<AudioSource>().enabled = false;
					gameSounds[2].GetComponent<AudioSource>().enabled = true;
					
					FadeInAlmost();
				}
			}
		}	
	}

	public void FadeOutBoss()
	{
		// Scaling by Time.deltaTime makes the fade speed per second rather than per frame. The
		// guard is checked before the step, so the last step can take the value slightly below 0.
		if(gameSounds[0].GetComponent<AudioSource>().enabled && gameSoundVolume > 0)
		{
			gameSoundVolume -= 0.2f * Time.deltaTime;
			gameSounds[0].GetComponent<AudioSource>().volume = gameSoundVolume;
		}
	}

	public void FadeOutAlmost()
	{
		if(gameSounds[1].GetComponent<AudioSource>().enabled && bossSoundVolume > 0)
		{
			bossSoundVolume -= 0.2f * Time.deltaTime;
			gameSounds[1].GetComponent<AudioSource>().volume = bossSoundVolume;
		}
	}

	void FadeInBoss()
	{
		if(gameSounds[1].GetComponent<AudioSource>().enabled && bossSoundVolume < 1)
		{
			bossSoundVolume += 0.2f * Time.deltaTime;
			gameSounds[1].GetComponent<AudioSource>().volume = bossSoundVolume;
		}
	}

	/// <summary>
	/// Fades track 2 in faster than the other fades: 0.3 per second, versus 0.2.
	/// </summary>
	void FadeInAlmost()
	{
		if(gameSounds[2].GetComponent<AudioSource>().enabled && bossAlmostDiyngSoundVolume < 1)
		{
			bossAlmostDiyngSoundVolume += 0.3f * Time.deltaTime;
			gameSounds[2].GetComponent<AudioSource>().volume= bossAlmostDiyngSoundVolume;
		}
	}
}
