/*
 * Moves a tagged enemy to wayPoints[0] and then to wayPoints[1], but only while the game state is
 * PLAY. While following, the enemy's own behaviour speed is set to zero and a per-tag smooth value
 * is used. Once neither flag is set, a negative per-tag speed is restored. Start turns following
 * on at once, except for two named red enemies that wait five seconds.
 */
using UnityEngine;

public class FollowWayPoint : MonoBehaviour
{
		public bool
				followUp = false;
		  
		public bool
				followDown = false;
		  
		public Transform[] wayPoints = new Transform[2];
		public float smooth = 2f;

		void Start ()
		{
				if (gameObject.tag == "EnemyRed") {
						if (gameObject.name == "EnemyRedFollowPath_11" || gameObject.name == "EnemyRedFollowPath_12") {
								// The method is called by its name string, so renaming it silently
								// drops the delayed start.
								Invoke ("ChecFollowUpEnemyRed", 5f);
						} else {
								followUp = true;
						}
				} else {
						followUp = true;
				}
		}

		void ChecFollowUpEnemyRed ()
		{
				followUp = true;
		}

		void Update ()
		{
				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
						if (followUp || followDown) {
								if (gameObject.tag == "EnemyBlu") {
										smooth = 3.0f;

										GetComponent<EnemyBluBehaviour> ().speed = 0f;
								} else if (gameObject.tag == "EnemyRed") {
										smooth = 4.0f;

										GetComponent<EnemyRedBehaviour> ().speed = 0f;
								} else if (gameObject.tag == "EnemyRocket") {
										smooth = 6.0f;

										GetComponent<EnemyRocketBehaviour> ().speed = 0f;
								}
						} else if (!followUp && !followDown) {
								if (gameObject.tag == "EnemyBlu") {
										GetComponent<EnemyBluBehaviour> ().speed = -2f;
								} else if (gameObject.tag == "EnemyRed") {
										GetComponent<EnemyRedBehaviour> ().speed = -3f;
								} else if (gameObject.tag == "EnemyRocket") {
										GetComponent<EnemyRocketBehaviour> ().speed = -6f;
								}
						}

						// Arriving within 0.5 of wayPoints[0] switches to the down leg. Arriving
						// within 1 of wayPoints[1] ends following, so the next frame restores the
						// per-tag speed.
						if (Vector2.Distance (transform.position, wayPoints [0].position) < 0.5f) {
								followUp = false;
								followDown = true;
						} else if (Vector2.Distance (transform.position, wayPoints [1].position) < 1f) {
								followDown = false;
						}
            
						if (followUp) {
								transform.position = Vector2.MoveTowards (transform.position, wayPoints [0].position, smooth * Time.deltaTime);
						} else if (followDown) {
								transform.position = Vector2.MoveTowards (transform.position, wayPoints [1].position, smooth * Time.deltaTime);
						}
				}
		}
}
