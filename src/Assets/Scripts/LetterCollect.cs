/*
 * Moves objectToMove along x by speed during play and boss states, and removes it once this
 * transform passes x -10 or the boss dies or the game ends. When the Player touches it, it spawns
 * a particle and a score popup, adds 100 bonus and lights two RankingManager bonus images chosen
 * by its tag. It then plays a sound, counts the letter and destroys objectToMove.
 */
using UnityEngine;

public class LetterCollect : MonoBehaviour
{
		ScoreCounter
				scoreCounter;

		public float speed;

		public GameObject
				letterColectParticle;

		public GameObject
				objectToMove;

		public GameObject
				showHitScore;

		void Start ()
		{
				// Needs an object tagged ScoreCounter that carries a ScoreCounter component to
				// exist when this starts.
				scoreCounter = GameObject.FindGameObjectWithTag ("ScoreCounter").GetComponent<ScoreCounter> ();
		}

		void Update ()
		{
				// The bound is checked on this transform, while objectToMove is the object that
				// moves and is destroyed.
				if (transform.position.x < -10 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_DEATH || GameController.GameControllerProperties.GetCurrentGameState () == GameState.GAME_OVER) {
						Destroy (objectToMove);
				}

				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_3) {
						objectToMove.transform.Translate (speed * Time.deltaTime, 0, 0);
				}
		}

		void OnTriggerEnter2D (Collider2D coll)
		{
				if (coll.gameObject.tag == "Player") {
						if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_3) {
								Instantiate (letterColectParticle, transform.position, Quaternion.identity);
								scoreCounter.bonus += 100;
								Instantiate (showHitScore, transform.position, Quaternion.identity);

								if (gameObject.tag == "LetterF") {
										FindObjectOfType<RankingManager> ().bonusImgs [1].SetActive (true);
										FindObjectOfType<RankingManager> ().bonusImgs [7].SetActive (true);
								}
				
								if (gameObject.tag == "LetterI") {
										FindObjectOfType<RankingManager> ().bonusImgs [2].SetActive (true);
										FindObjectOfType<RankingManager> ().bonusImgs [8].SetActive (true);
								}
				
								if (gameObject.tag == "LetterR") {
										FindObjectOfType<RankingManager> ().bonusImgs [3].SetActive (true);
										FindObjectOfType<RankingManager> ().bonusImgs [9].SetActive (true);
								}
				
								if (gameObject.tag == "LetterE") {
										FindObjectOfType<RankingManager> ().bonusImgs [4].SetActive (true);
										FindObjectOfType<RankingManager> ().bonusImgs [10].SetActive (true);
								}

								SoundManager.PlaySound (SoundState.LETTER_COLLECT);
			
								scoreCounter.countLetters++;
			
								Destroy (objectToMove);
						}
				}
		}
}
