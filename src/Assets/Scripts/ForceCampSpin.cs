/*
 * Spins the object about Z at rotateSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class ForceCampSpin : MonoBehaviour
{
		public float rotateSpeed;

		void Update ()
		{
				transform.Rotate (0f, 0f, rotateSpeed * Time.deltaTime);
		}
}
