/*
 * Removes the Animator after 0.4 seconds, then destroys the whole object after timeToDestroy
 * seconds.
 */
using UnityEngine;

public class TimeToDestroyParticle : MonoBehaviour
{
		public float timeToDestroy;
		private float currentTimeToDestroy;

		void Update ()
		{
				currentTimeToDestroy += Time.deltaTime;

				if (currentTimeToDestroy > 0.4) {
						Destroy (GetComponent<Animator> ());
				}

				if (currentTimeToDestroy > timeToDestroy) {
						Destroy (gameObject);
				}
		}
}
