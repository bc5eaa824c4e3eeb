/*
 * Active clears the player's third special bullet and its CanSpecialShot animator flag.
 */
using UnityEngine;

public class TestEvent : MonoBehaviour
{
		public PlayerBehaviour player;

		public void Active ()
		{
				player.canUseSpecialBullet_3 = false;
				player.GetComponentInChildren<Animator> ().SetBool ("CanSpecialShot", false);
		}
}
