/*
 * Life pickup that moves objectToMove rather than itself, including in START_MENU, and destroys
 * both when past x = -10 or on GAME_OVER or BOSS_DEATH. When the player touches it during PLAY or
 * boss levels 1 to 3, it adds 100 to the score, lowers CountHit and raises CountLife in
 * PlayerPrefs, turns on the second life icon of the score counter, plays a sound and removes
 * itself.
 */
using UnityEngine;

public class LifeCollectBehaviour : MonoBehaviour 
{

	private ScoreCounter scoreCounter;

	public float speed;

	public GameObject LifeColectParticle;

	/// <summary>
	/// The transform that Update moves; the pickup's own position follows it only if it is attached
	/// below this object in the hierarchy.
	/// </summary>
	public GameObject objectToMove;

	public GameObject showHitScore;
	// Use this for initialization
	void Start () 
	{
		scoreCounter = GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			Destroy(this.gameObject);
			Destroy(objectToMove);
		}
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.START_MENU
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			objectToMove.transform.Translate(speed*Time.deltaTime,0,0);
		
	}


	void OnTriggerEnter2D(Collider2D coll)
	{

		if(coll.gameObject.tag == "Player")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || 
			   GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1
			   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2
			   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				// GetComponentInChildren checks this object first, so both calls return this
				// pickup's own transform.
				Instantiate(LifeColectParticle,this.GetComponentInChildren<Transform>().position,this.GetComponentInChildren<Transform>().rotation);
				scoreCounter.score += 100;
				Instantiate(showHitScore,this.transform.position,this.transform.rotation);
				// CountHit is not clamped here, so a value of 0 becomes -1.
				PlayerPrefs.SetInt("CountHit",PlayerPrefs.GetInt("CountHit")-1);
				PlayerPrefs.SetInt("CountLife",PlayerPrefs.GetInt("CountLife")+1);
				// Only life[1] is activated, whatever the current life count is.
				scoreCounter.life[1].SetActive(true);
				SoundManager.PlaySound(SoundState.LIFE_COLLECT);
				// Only this pickup is destroyed here; objectToMove is left in place.
				Destroy(this.gameObject);
			}
		}
		
		
	}

}
