/*
 * Moves a carrot pickup along x each frame during PLAY and BOSS_LEVEL_1. It destroys the carrot
 * and its moved object past x = -10, on game over or on boss death. Touching it in PLAY gives
 * score and speed, counts the carrot and may request achievement 5.
 */
using UnityEngine;

public class CarrotBehaviour : MonoBehaviour
{

	private ScoreCounter scoreCounter;

	public float speed;
	
	public GameObject carrotColectParticle;

	public GameObject objectToMove;

	public GameObject showHitScore;

	void Start ()
	{
		scoreCounter = GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>();
	}

	void Update ()
	{
		if (this.transform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			Destroy(this.gameObject);
			// This object and objectToMove are both destroyed, but the x test reads this object's
			// position, not objectToMove's.
			Destroy(objectToMove);
		}
		if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
		{
			objectToMove.transform.Translate(speed * Time.deltaTime, 0, 0);
		}
	}


	void OnTriggerEnter2D (Collider2D coll)
	{	
		if (coll.gameObject.tag == "Player" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY) { 
			// CountCarrots stops rising at 4. From the third carrot on, every collection requests
			// achievement 5 again.
			if (PlayerPrefs.GetInt ("CountCarrots") < 4) { 
				PlayerPrefs.SetInt ("CountCarrots", PlayerPrefs.GetInt ("CountCarrots") + 1); 
			} 
			if (PlayerPrefs.GetInt ("CountCarrots") >= 3) 
			{
				PlayerPrefs.SetInt ("IdAchievements", 5); 
				SocialAPI.SocialApiProperties.RequestAchievements (PlayerPrefs.GetInt ("IdAchievements")); 
			}
			// The speed bonus adds up: three carrots raise movementSpeed by 6.
			coll.gameObject.GetComponentInParent<PlayerBehaviour> ().movementSpeed += 2; 
			// GetComponentInChildren also searches this object, so the particle spawns at its own
			// transform.
			Instantiate (carrotColectParticle, GetComponentInChildren<Transform> ().position, GetComponentInChildren<Transform> ().rotation); 
			scoreCounter.score += 50; 
			scoreCounter.countCarrots ++; 
			Instantiate (showHitScore, transform.position, transform.rotation);
			SoundManager.PlaySound (SoundState.CARROT_COLECT);
			// Only the carrot is destroyed here; objectToMove is left in place.
			Destroy (this.gameObject);
		}
	}
}
