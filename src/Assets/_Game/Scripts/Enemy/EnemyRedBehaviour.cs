/*
 * Red enemy that moves along its local x axis, aims its muzzle at the player while more than 4
 * units ahead of them, and fires every two seconds once it is left of x = 9.5. It needs two
 * recorded hits to destroy and is removed past x = -10, or on game over or boss death. Contact
 * with the player while the force field is down costs a life and 20 score; contact with the force
 * field gives 20 score and counts a force-field hit on the player.
 */
using UnityEngine;

public class EnemyRedBehaviour : EnemyBehaviourBase {
	
	public  GameObject[] 	bullet;
	public  Transform 		bulletPosition;
	private float 			currentTimeToShot;
	public  float			speed;
	
	// Use this for initialization
	void Start () 
	{
		base.Start();
	}
	
	public void ShotBullet()
	{
		SoundManager.PlaySound(SoundState.ENEMY_SHOT);
		GetComponent<Animator>().SetTrigger("CanShot");
		// The bullet takes the muzzle's current rotation, so the aim set in Update decides which
		// way the bullet faces.
		Instantiate(bullet[0], bulletPosition.position, bulletPosition.rotation);
		Instantiate(triggerParticle, bulletPosition.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckDistance();
		
		if(myTransform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			Destroy(gameObject);
		}
		
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
			|| GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			// Aiming stops once the enemy is within 4 units of the player on x, so the muzzle
			// keeps the last angle it was given.
			if(myTransform.position.x > GameObject.FindGameObjectWithTag("Player").transform.position.x + 4f)
			{
				// The vector points from the player to the muzzle, and Atan2 turns it into a
				// z-axis angle in degrees; a muzzle at (8, 2) with the player at (0, 0) gives
				// about 14 degrees. This lookup finds the player by object name, while the check
				// above uses the tag.
				Vector3 vectorToTarget = bulletPosition.position - GameObject.Find("Player").transform.position;
				float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		       	bulletPosition.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}
			
			// This enemy needs two recorded hits, one more than the blue enemy.
			if(countHit >= 2)
			{
				for(int i=0; i < explosionParticle.Length; i++ )
				{
					Instantiate(explosionParticle[i], myTransform.position, explosionParticle[i].transform.rotation);
				}
				if(PlayerPrefs.GetInt("IdAchievements") == 0)
				{
					PlayerPrefs.SetInt("IdAchievements", 1);
					SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));
				}
				scoreCounter.countKilledEnemies++;
				scoreCounter.countRed++;
				SoundManager.PlaySound(SoundState.ENEMY_EXPLOSION);
				Destroy(gameObject); 
			}
			
			myTransform.Translate(speed * Time.deltaTime, 0, 0);
	
			currentTimeToShot += Time.deltaTime;
			// This is the same cycle as the blue enemy, but every 2 seconds; the timer resets even
			// when the enemy is beyond x = 9.5 and no shot fires.
			if(currentTimeToShot > 2)
			{
				if(myTransform.position.x < 9.5f)
				{
				   ShotBullet();	
				}
				currentTimeToShot = 0;
			}
		}	
	}
	
	public override void OnTriggerEnter2D(Collider2D coll) 
	{
		if (coll.gameObject.tag == "Player")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 
				|| GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == false)
				{
					if(PlayerPrefs.GetInt("CountHit") < 3)
					{
						PlayerPrefs.SetInt("CountHit", PlayerPrefs.GetInt("CountHit") + 1);
					}
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
					PlayerPrefs.SetInt("CountLife", PlayerPrefs.GetInt("CountLife") - 1);
					SoundManager.PlaySound(SoundState.ENEMY_EXPLOSION);
					for(int i=0; i < explosionParticle.Length; i++ )
					{
						Instantiate(explosionParticle[i], myTransform.position, explosionParticle[i].transform.rotation);
					}
					if(scoreCounter.score > 0)
					{
						// The penalty here is 20, and the score cannot go below zero; a score of
						// 15 drops to 0.
						scoreCounter.score = Mathf.Max(scoreCounter.score - 20, 0);
						Instantiate(showHitScore[0], myTransform.position, transform.rotation);	
					}
					PlayerPrefs.SetInt("IdAchievements", 3);
					SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));
					scoreCounter.countKilledEnemies++;
					scoreCounter.countRed++;
				}
				Destroy(gameObject);
			}
		}
		if (coll.gameObject.tag == "ForceCamp")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
				|| GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == true)
				{
					SoundManager.PlaySound(SoundState.ENEMY_EXPLOSION);
					SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
					for(int i=0; i < explosionParticle.Length; i++ )
					{
						Instantiate(explosionParticle[i], myTransform.position, explosionParticle[i].transform.rotation);
					}
					scoreCounter.score+= 20;		
					scoreCounter.countKilledEnemies++;
					scoreCounter.countRed++;
					Instantiate(showHitScore[1], myTransform.position, transform.rotation);
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp++;
				}
				Destroy(gameObject);
			}
		}
	}
}
