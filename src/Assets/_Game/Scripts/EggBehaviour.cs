/*
 * Collectible egg that moves along its local x axis during play and boss states. It is removed
 * once past x = -10, or when the game is over or the boss dies. Touching the player in those
 * states adds 20 score, raises counters on the shared ScoreCounter, shrinks the player's special
 * bar, moves the combo image, spawns effects and then destroys the egg. In boss levels,
 * objectToMove is moved in step with the egg and destroyed with it.
 */
using UnityEngine;

public class EggBehaviour : MonoBehaviour {
	
	private ScoreCounter scoreCounter;
	public  float speed;
	public	GameObject eggColectParticle;
	public  GameObject objectToMove; //Move GameObject BOSS LEVEL
	public  GameObject showHitScore;
	
	private Transform myTransform;
	
	// Use this for initialization
	void Start ()
	{
		// The scene needs an object tagged ScoreCounter; if none exists, the lookup returns null
		// and GetComponent throws.
		scoreCounter = GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>();
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(myTransform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
		{
			Destroy(gameObject);
			Destroy(objectToMove);
		}
		
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 
			|| GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			// Translate works on the local x axis, so the sign of speed and the object's rotation
			// set the direction; outside play and boss states the egg does not move.
			myTransform.Translate(speed * Time.deltaTime, 0, 0);
		}
		
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			objectToMove.transform.Translate(speed * Time.deltaTime, 0, 0);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll) 
	{
		if (coll.gameObject.tag == "Player")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 
				|| GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				scoreCounter.score+= 20;
				scoreCounter.countStars++;
				scoreCounter.countChocolateEggs++;
				Instantiate(showHitScore, myTransform.position, transform.rotation);
				scoreCounter.countChocolateEggsSpecialBar++;
				// Each egg takes 0.0082 off the special bar's x scale and forces its y scale to
				// 0.5; starting from 1.0, the 122nd egg takes it just below zero, and then this
				// check stops further shrinking.
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().specialBar[0].transform.localScale.x > 0)
				{
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().specialBar[0].transform.localScale = new Vector2(coll.gameObject.GetComponentInParent<PlayerBehaviour>().specialBar[0].transform.localScale.x - 0.0082f, 0.5f);
				}
				// The combo image moves right by 0.09 per egg until its x reaches 4.55.
				if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().showComboImg[0].transform.position.x < 4.55)
				{
					coll.gameObject.GetComponentInParent<PlayerBehaviour>().showComboImg[0].transform.position = new Vector2(coll.gameObject.GetComponentInParent<PlayerBehaviour>().showComboImg[0].transform.position.x + 0.09f, coll.gameObject.GetComponentInParent<PlayerBehaviour>().showComboImg[0].transform.position.y);
				}
				Instantiate(eggColectParticle, myTransform.position, transform.rotation);
				SoundManager.PlaySound(SoundState.EGG_COLECT);
				Destroy(gameObject);
			}
		}
	}
}
