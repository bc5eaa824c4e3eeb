/*
 * Force camp pickup that drifts along its x axis during PLAY and boss levels 1 to 3, and is
 * removed once past x = -10 or on GAME_OVER or BOSS_DEATH. When the player touches it in one of
 * those play states, it switches on the player's shield, resets the shield hit count, adds 100 to
 * the score, spawns a particle and a score popup, plays a sound and requests achievement 2 through
 * the social API. The score counter must be found in Start before any trigger runs.
 */
using UnityEngine;

public class ForceCampCollectBehaviour : MonoBehaviour 
{

	private ScoreCounter scoreCounter;

	public float speed;

	public GameObject forceCampColectParticle;

	public GameObject showHitScore;


	// Use this for initialization
	void Start () 
	{
		// FindGameObjectWithTag returns null when no object has the tag, and GetComponent on that
		// null then throws, so a ScoreCounter object must exist in the scene.
		scoreCounter = GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
			Destroy(this.gameObject);
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			transform.Translate(speed*Time.deltaTime,0,0);
		
	}


	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY
			   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
			   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2
			   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp = true;
				// Resetting the count to zero lets the bullet code spawn absorb particles again
				// for the next three hits on the new shield.
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp = 0;
				Instantiate(forceCampColectParticle,this.transform.position,Quaternion.identity);
				scoreCounter.score += 100;
				Instantiate(showHitScore,this.transform.position,this.transform.rotation);
				SoundManager.PlaySound(SoundState.FORCE_CAMP_COLECT);
				// The id is stored in PlayerPrefs and read straight back, so the request always
				// uses 2 and the value persists after the pickup.
				PlayerPrefs.SetInt("IdAchievements",2);
				SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt ("IdAchievements"));
				Destroy(this.gameObject);
			}
		}
		
		
	}



}
