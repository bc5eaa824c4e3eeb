/*
 * Moves a missile pickup along its local x axis while a combat state is active and refills the
 * player's missiles when the player touches it. Start caches the ScoreCounter found by its tag,
 * Update moves or removes the pickup, and the trigger handler applies the refill, rewards and
 * achievement request before destroying the pickup.
 */
using UnityEngine;

public class MissileCollectBehaviour : MonoBehaviour 
{
	ScoreCounter scoreCounter;
	public float speed;
	public GameObject missileColectParticle;
	public GameObject showHitScore;

	void Start () 
	{
		scoreCounter = GameObject.FindGameObjectWithTag ("ScoreCounter").GetComponent<ScoreCounter> ();
	}

	void Update () 
	{
		// Removed once past x = -10 or when the game ends or a boss dies; in other non-combat
		// states it stays in place without moving.
		if (transform.position.x < -10f ||
		    GameController.GameControllerProperties.GetCurrentGameState () == GameState.GAME_OVER ||
			GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_DEATH) 
		{
			Destroy (gameObject);
		}

		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY ||
		    GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1 ||
		    GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2 ||
		    GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3) 
		{
			transform.Translate (speed * Time.deltaTime,0f, 0f);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			// Outside combat states touching the player does nothing, so the pickup is not
			// collected.
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY ||
			   GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 ||
			   GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 ||
			   GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				// Refills the player to 8 missiles, enables the border group and button animation,
				// and sets the touch zone to 4.18 by 1.66; the loop below turns on the first 8
				// missileBorder slots, so that array needs at least 8 entries.
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().countMissil = 8;
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().groupMissileBorder.SetActive(true);
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().missileButton.TouchZoneSize = new Vector2(4.18f,1.66f);
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().buttonMissileAnimation.SetActive(true);
				for(int i=0;i<8;i++)
				{
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().missileBorder[i].SetActive(true);
				}


				Instantiate(missileColectParticle,transform.position,Quaternion.identity);
				scoreCounter.score += 100;
				Instantiate(showHitScore,transform.position,transform.rotation);
				SoundManager.PlaySound(SoundState.MISSILE_COLECT);
				// The id is stored in PlayerPrefs and read straight back, so the request always
				// uses 11.
				PlayerPrefs.SetInt("IdAchievements", 11);
				SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));
				Destroy(gameObject);
			}
		}


	}
}
