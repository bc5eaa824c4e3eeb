/*
 * Moves a boss bullet each frame by speed on x and speedY on y, but only during play and boss
 * states. It destroys the bullet past x = -10 or in any switch-weapon, game-over, death or
 * reviving state. On contact it either damages the player or is absorbed by the shield. speed,
 * myTransform, scoreCounter and the particle arrays come from the base class.
 */
using UnityEngine;

public class BossSimpleBulletBehaviour : BulletBehaviourBase
{
	public float speedY;

	void Start ()
	{
		base.Start();
	}

	void Update ()
	{
		if (myTransform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_3 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH || GameController.GameControllerProperties.GetCurrentGameState() == GameState.REVIVING)
		{
			Destroy(gameObject);
		}
		// Any state not listed here and not in the destroy list freezes the bullet in place.
		if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			myTransform.Translate (speed * Time.deltaTime, speedY * Time.deltaTime, 0);
		}
	}

	public override void OnTriggerEnter2D (Collider2D coll)
	{
		// Collisions outside the play and boss states are ignored and leave the bullet alive.
		if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3) 
		{
			if (coll.gameObject.tag == "Player")
			{
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == false)
				{
					// CountHit is read before it is raised, so the hit particle appears only on
					// the first three counted hits. After that the hit still costs a life and
					// points.
					if (PlayerPrefs.GetInt("CountHit") < 3)
					{	
						Instantiate (hitParticle[0], myTransform.position, transform.rotation);
					}
					if (PlayerPrefs.GetInt("CountHit") < 3)
					{	
						PlayerPrefs.SetInt("CountHit", PlayerPrefs.GetInt("CountHit") + 1);
					}
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
					PlayerPrefs.SetInt("CountLife", PlayerPrefs.GetInt("CountLife") - 1);
					SoundManager.PlaySound(SoundState.HIT_PLAYER);
					if (scoreCounter.score > 0)
					{			
						// The score drops by 50 and stops at zero: 40 becomes 0.
						scoreCounter.score = Mathf.Max(scoreCounter.score - 50, 0);
						Instantiate(showHitScore[0], myTransform.position, transform.rotation);
					}
				}
				// The bullet is destroyed on any player contact, shielded or not.
				Destroy(gameObject);
			}		
			
			if (coll.gameObject.tag == "ForceCamp")
			{	
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == true)
				{
					// Past three shield hits the particle stops, but the sound and the counter
					// continue.
					if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp < 3)
					{
						Instantiate (hitParticle[0], myTransform.position, transform.rotation);
					}
					SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp++;
				}
				Destroy(gameObject);
			}
		}
	}
}
