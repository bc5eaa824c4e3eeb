/*
 * Shrinks a foreground bar on a timer during PLAY. Once the bar's width reaches zero, it enables a
 * trigger collider. A Player touching that trigger costs one life icon and up to 50 score points.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
		public GameObject foreground;
		private float foregroundWidth;
		private float currentTime;
		private float maxTime;

		public bool
				canExplode;

		public float timeToExplode;

		void Start ()
		{
				foregroundWidth = foreground.transform.localScale.x;
				GetComponent<CircleCollider2D> ().enabled = false;
		}

		void Update ()
		{
				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
						if (foreground.transform.localScale.x <= 0.0f) {
								GetComponent<CircleCollider2D> ().enabled = true;
								canExplode = true;
						}

						currentTime += Time.deltaTime;
            
						if (currentTime > timeToExplode) {
								// Each tick removes 2 * timeToExplode from the width. With width 5
								// and timeToExplode 1, the widths go 3, 1, -1, and the <= 0 check
								// above then enables the collider.
								UpdateProgressBar (2 * timeToExplode);

								maxTime += currentTime;

								currentTime = 0f;
						}
				}
		}
    
		void UpdateProgressBar (float x)
		{
				// maxTime grows by about timeToExplode per tick. Once it passes 12, that tick
				// skips shrinking and the total restarts from 0.
				if (foregroundWidth > 0 && maxTime < 12.0f) {
						foregroundWidth -= x;

						float foregroundHeight = foreground.transform.localScale.y;

						foreground.transform.localScale = new Vector2 (foregroundWidth, foregroundHeight);
				}

				if (maxTime > 12.0f) {
						maxTime = 0f;
				}
		}

		void OnTriggerEnter2D (Collider2D coll)
		{
				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY && coll.gameObject.tag == "Player") {
						ScoreCounter scoreCounter = GetComponentInParent<ScoreCounter> ();
						Debug.Log (scoreCounter);

						scoreCounter.countLife--;

						if (scoreCounter.score > 0) {
								scoreCounter.score = Mathf.Max (scoreCounter.score - 50, 0);
						}

						// Hides the first life icon that is still active.
						if (scoreCounter.life [0].activeSelf) {
								scoreCounter.life [0].SetActive (false);
						} else if (scoreCounter.life [1].activeSelf) {
								scoreCounter.life [1].SetActive (false);
						} else {
								scoreCounter.life [2].SetActive (false);
						}
				}
		}
}
