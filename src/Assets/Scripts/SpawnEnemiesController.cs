/*
 * Spawns a fixed sequence of enemy prefabs on a whole-second clock while the state is PLAY, then
 * brings in the boss. Every tick raises all countTime counters by one. Slot i instantiates
 * enemy[i] on the frame its counter equals timeToInstantiate[i]. Slots 15 and 27 also request
 * achievements through SocialAPI. When slot 36's counter reaches its target plus 15, the boss is
 * activated and the state switches to BOSS_COME_IN, which halts ticking because Update only works
 * in PLAY.
 */
using UnityEngine;

public class SpawnEnemiesController : MonoBehaviour
{
		/// <summary>
		/// Target tick for each slot; it must hold at least 37 entries, since slots 0 to 36 are
		/// read.
		/// </summary>
		public int[] timeToInstantiate;
		/// <summary>
		/// Prefab for each slot, read with the same index as timeToInstantiate; it also needs 37
		/// entries.
		/// </summary>
		public GameObject[] enemy;
		/// <summary>
		/// Per-slot tick counters. Values set in the inspector act as start offsets, and a counter
		/// that starts above its target never spawns.
		/// </summary>
		public int[] countTime = new int[37];

		/// <summary>
		/// Seconds accumulated toward the next tick, reset to 0 after each tick.
		/// </summary>
		[HideInInspector]
		public float
				currentTimeToInstantiateEnemy;

		public GameObject
				boss;
	
		void Update ()
		{
				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
						currentTimeToInstantiateEnemy += Time.deltaTime;

						// The leftover fraction is dropped on reset, so a tick lasts slightly over
						// one second. With 0.3 s frames the sum goes 0.3, 0.6, 0.9, 1.2, ticks,
						// and restarts at 0.
						if (currentTimeToInstantiateEnemy > 1f) {
								for (int i = 0; i < countTime.Length; i++) {
										countTime [i]++;
								}

								currentTimeToInstantiateEnemy = 0f;
						}
			
						// Counters rise by at most one per frame and are compared on that same
						// frame, so no target value can be skipped. Setting the counter to target
						// + 1 stops it from matching again as it keeps rising. With a target of 10
						// it fires at 10, becomes 11, then 12, and never equals 10 again. A target
						// of 0 with a counter of 0 fires on the first PLAY frame.
						if (countTime [0] == timeToInstantiate [0]) {
								SpawnEnemy (enemy [0]);
								countTime [0] = timeToInstantiate [0] + 1;
						}
			
						if (countTime [1] == timeToInstantiate [1]) {
								SpawnEnemy (enemy [1]);
								countTime [1] = timeToInstantiate [1] + 1;
						}
			
						if (countTime [2] == timeToInstantiate [2]) {
								SpawnEnemy (enemy [2]);
								countTime [2] = timeToInstantiate [2] + 1;
						}
			
						if (countTime [3] == timeToInstantiate [3]) {
								SpawnEnemy (enemy [3]);
								countTime [3] = timeToInstantiate [3] + 1;
						}
		
						if (countTime [4] == timeToInstantiate [4]) {
								SpawnEnemy (enemy [4]);
								countTime [4] = timeToInstantiate [4] + 1;
						}
		
						if (countTime [5] == timeToInstantiate [5]) {
								SpawnEnemy (enemy [5]);
								countTime [5] = timeToInstantiate [5] + 1;
						}
		
						if (countTime [6] == timeToInstantiate [6]) {
								SpawnEnemy (enemy [6]);
								countTime [6] = timeToInstantiate [6] + 1;
						}
		
						if (countTime [7] == timeToInstantiate [7]) {
								SpawnEnemy (enemy [7]);
								countTime [7] = timeToInstantiate [7] + 1;
						}
		
						if (countTime [8] == timeToInstantiate [8]) {
								SpawnEnemy (enemy [8]);
								countTime [8] = timeToInstantiate [8] + 1;
						}
		
						if (countTime [9] == timeToInstantiate [9]) {
								SpawnEnemy (enemy [9]);
								countTime [9] = timeToInstantiate [9] + 1;
						}
		
						if (countTime [10] == timeToInstantiate [10]) {
								SpawnEnemy (enemy [10]);
								countTime [10] = timeToInstantiate [10] + 1;
						}
		
						if (countTime [11] == timeToInstantiate [11]) {
								SpawnEnemy (enemy [11]);
								countTime [11] = timeToInstantiate [11] + 1;
						}
		
						if (countTime [12] == timeToInstantiate [12]) {
								SpawnEnemy (enemy [12]);
								countTime [12] = timeToInstantiate [12] + 1;
						}
		
						if (countTime [13] == timeToInstantiate [13]) {
								SpawnEnemy (enemy [13]);
								countTime [13] = timeToInstantiate [13] + 1;
						}
		
						if (countTime [14] == timeToInstantiate [14]) {
								SpawnEnemy (enemy [14]);
								countTime [14] = timeToInstantiate [14] + 1;
						}
		
						if (countTime [15] == timeToInstantiate [15]) {
								SpawnEnemy (enemy [15]);
								countTime [15] = timeToInstantiate [15] + 1;

								// The achievement id is stored in PlayerPrefs and read back as the
								// request argument.
								PlayerPrefs.SetInt ("IdAchievements", 4);
								SocialAPI.SocialApiProperties.RequestAchievements (PlayerPrefs.GetInt ("IdAchievements"));
						}
		
						if (countTime [16] == timeToInstantiate [16]) {
								SpawnEnemy (enemy [16]);
								countTime [16] = timeToInstantiate [16] + 1;
						}
		
						if (countTime [17] == timeToInstantiate [17]) {
								SpawnEnemy (enemy [17]);
								countTime [17] = timeToInstantiate [17] + 1;
						}
		
						if (countTime [18] == timeToInstantiate [18]) {
								SpawnEnemy (enemy [18]);
								countTime [18] = timeToInstantiate [18] + 1;
						}
		
						if (countTime [19] == timeToInstantiate [19]) {
								SpawnEnemy (enemy [19]);
								countTime [19] = timeToInstantiate [19] + 1;
						}
		
						if (countTime [20] == timeToInstantiate [20]) {
								SpawnEnemy (enemy [20]);
								countTime [20] = timeToInstantiate [20] + 1;
						}
		
						if (countTime [21] == timeToInstantiate [21]) {
								SpawnEnemy (enemy [21]);
								countTime [21] = timeToInstantiate [21] + 1;
						}
		
						if (countTime [22] == timeToInstantiate [22]) {
								SpawnEnemy (enemy [22]);
								countTime [22] = timeToInstantiate [22] + 1;
						}
		
						if (countTime [23] == timeToInstantiate [23]) {
								SpawnEnemy (enemy [23]);
								countTime [23] = timeToInstantiate [23] + 1;
						}
		
						if (countTime [24] == timeToInstantiate [24]) {
								SpawnEnemy (enemy [24]);
								countTime [24] = timeToInstantiate [24] + 1;
						}
		
						if (countTime [25] == timeToInstantiate [25]) {
								SpawnEnemy (enemy [25]);
								countTime [25] = timeToInstantiate [25] + 1;
						}
		
						if (countTime [26] == timeToInstantiate [26]) {
								SpawnEnemy (enemy [26]);
								countTime [26] = timeToInstantiate [26] + 1;
						}
		
						if (countTime [27] == timeToInstantiate [27]) {
								SpawnEnemy (enemy [27]);
								countTime [27] = timeToInstantiate [27] + 1;

								// Same pattern as slot 15, with achievement id 8.
								PlayerPrefs.SetInt ("IdAchievements", 8);
								SocialAPI.SocialApiProperties.RequestAchievements (PlayerPrefs.GetInt ("IdAchievements"));
						}
		
						if (countTime [28] == timeToInstantiate [28]) {
								SpawnEnemy (enemy [28]);
								countTime [28] = timeToInstantiate [28] + 1;
						}
		
						if (countTime [29] == timeToInstantiate [29]) {
								SpawnEnemy (enemy [29]);
								countTime [29] = timeToInstantiate [29] + 1;
						}
		
						if (countTime [30] == timeToInstantiate [30]) {
								SpawnEnemy (enemy [30]);
								countTime [30] = timeToInstantiate [30] + 1;
						}
		
						if (countTime [31] == timeToInstantiate [31]) {
								SpawnEnemy (enemy [31]);
								countTime [31] = timeToInstantiate [31] + 1;
						}
		
						if (countTime [32] == timeToInstantiate [32]) {
								SpawnEnemy (enemy [32]);
								countTime [32] = timeToInstantiate [32] + 1;
						}
		
						if (countTime [33] == timeToInstantiate [33]) {
								SpawnEnemy (enemy [33]);
								countTime [33] = timeToInstantiate [33] + 1;
						}
		
						if (countTime [34] == timeToInstantiate [34]) {
								SpawnEnemy (enemy [34]);
								countTime [34] = timeToInstantiate [34] + 1;
						}
		
						if (countTime [35] == timeToInstantiate [35]) {
								SpawnEnemy (enemy [35]);
								countTime [35] = timeToInstantiate [35] + 1;
						}
		
						if (countTime [36] == timeToInstantiate [36]) {
								SpawnEnemy (enemy [36]);
								countTime [36] = timeToInstantiate [36] + 1;
						}

						// After slot 36 fires, its counter is target + 1, so this match comes 14
						// ticks later, at target + 15.
						if (countTime [36] == timeToInstantiate [36] + 15) {
								boss.SetActive (true);
								if (boss.activeSelf) {
										boss.GetComponent<Animator> ().enabled = true;
								}
				
								// The boss is placed at its entry position only if the state
								// switch took effect.
								GameController.GameControllerProperties.SwitchGameState (GameState.BOSS_COME_IN);
								if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_COME_IN) {
										boss.transform.position = new Vector3 (4.917455f, -8.200038f, boss.transform.position.z);
								}

								if (boss.GetComponent<Animator> ().enabled) {
										boss.GetComponent<Animator> ().Play ("BossComeInLevel_1");
								}

								// Post-increment: the counter gets the old target and the target
								// itself goes up by one. With target 100, countTime[36] becomes
								// 100 and timeToInstantiate[36] becomes 101.
								countTime [36] = timeToInstantiate [36]++;
						}
				}
		}
	
		void SpawnEnemy (GameObject enemy)
		{
				// Clones the prefab at the prefab's own position and rotation.
				Instantiate (enemy);
		}
}
