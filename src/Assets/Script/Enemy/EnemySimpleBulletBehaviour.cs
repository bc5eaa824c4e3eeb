/*
 * Enemy projectile that slides along its own x axis during PLAY and the first two boss levels, and
 * removes itself once past x = -10 or when the game enters a weapon switch, GAME_OVER, BOSS_DEATH
 * or REVIVING. On trigger contact in those play states it either damages an unshielded player,
 * through the PlayerPrefs counters CountHit and CountLife and the score, or is absorbed by the
 * force camp shield, which counts its hits. myTransform, speed, hitParticle, showHitScore and
 * scoreCounter come from BulletBehaviourBase.
 */
using UnityEngine;

public class EnemySimpleBulletBehaviour : BulletBehaviourBase {

	// Use this for initialization
	void Start () 
	{
		// Runs the base class start-up before this bullet does anything else.
		base.Start();

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Destroy only takes effect at the end of the frame, so the movement check below still
		// runs this frame; in the listed states it does not translate anyway.
		if(myTransform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_1 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_2 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_3
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.REVIVING)
		{
			Destroy(this.gameObject);
		}

		// Translate moves by speed units per second along the bullet's local x axis, so distance
		// does not depend on frame rate. In any state not listed here or above, such as
		// BOSS_LEVEL_3, the bullet neither moves nor is removed by Update.
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
			myTransform.Translate(speed*Time.deltaTime,0,0);
		
	}

	public override void OnTriggerEnter2D(Collider2D coll)
	{
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
		{
			if(coll.gameObject.tag == "Player")
			{
				// A shielded player takes no damage here, but the bullet is still destroyed below.
				if(!coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp)
				{
					// CountHit stops rising at 3: a value of 2 becomes 3, and later hits leave it
					// at 3 and spawn no particle.
					if(PlayerPrefs.GetInt ("CountHit") < 3)
					{
						Instantiate(hitParticle[0],myTransform.position,this.transform.rotation);
					}
					if(PlayerPrefs.GetInt ("CountHit") < 3)
					PlayerPrefs.SetInt ("CountHit",PlayerPrefs.GetInt ("CountHit")+1);
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
					PlayerPrefs.SetInt("CountLife",PlayerPrefs.GetInt("CountLife")-1);
					SoundManager.PlaySound(SoundState.HIT_PLAYER);
					// The score drops by 10 and is clamped at zero, so 7 becomes 0; the score
					// popup appears only when the score was positive before the hit.
					if(scoreCounter.score>0)
					{
						scoreCounter.score = Mathf.Max(scoreCounter.score - 10, 0);
						Instantiate(showHitScore[0],myTransform.position,this.transform.rotation);
					}
					
				}
				
				Destroy(this.gameObject);
			}
			
			if(coll.gameObject.tag == "ForceCamp")
			{	
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp)
				{
					
					
					// Only the first three absorbed bullets (counts 0, 1 and 2) spawn a particle;
					// the counter keeps rising after that with no cap here.
					if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp < 3)
					{
						
						Instantiate(hitParticle[0],myTransform.position,this.transform.rotation);
						
					}

					SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp ++;
				}
				Destroy(this.gameObject);
				
				
				
			}
		}
	
	}




}
