/*
 * Spawns pickup prefabs from eggsSpawn while GameController reports a boss state. Slots 0 to 7
 * each have their own timer and interval, and together they share a cap of 50 spawns. Index 8 also
 * spawns during the Level_2 and Level_3 bosses, and index 9 only during the Level_3 boss, each at
 * a random height. Every timer adds Time.deltaTime each frame and resets to zero once it passes
 * its interval, so each spawner fires at most once per frame. The checks read indices 0 to 7 of
 * both timing arrays and index up to 9 of eggsSpawn.
 */
using UnityEngine;

public class SpawnEggController : MonoBehaviour {

	public GameObject[] eggsSpawn;
	/// <summary>
	/// Default length 8 matches the eight slot checks. The Inspector can change it, but the checks
	/// always read indices 0 to 7.
	/// </summary>
	public float[] currentTimeToInstantiateEggs = new float[8];
	public float[] timeToInstantiateEggs = new float[8];

	/// <summary>
	/// The force-field timer is shared by the Level_2 and Level_3 branches. Only one scene is
	/// loaded at a time, so only one of them advances it.
	/// </summary>
	private float currentTimeToInstantiateMissileBoss_3, currentTimeToInstantiateForceFieldBoss_3;
	public float timeToInstantiateMisileBoss_3, timeToInstantiateForceFieldBoss_3;

	/// <summary>
	/// Counts spawns from slots 0 to 7 only and is never reset. After 50, those slots stop spawning
	/// for the life of this component, although their timers keep running.
	/// </summary>
	int qntInstantiate;
	void Update () 
	{
		if(Application.loadedLevelName == "Level_2")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
			{
				currentTimeToInstantiateForceFieldBoss_3 += Time.deltaTime;
				if(currentTimeToInstantiateForceFieldBoss_3 > timeToInstantiateForceFieldBoss_3)
				{
					// The random height lies between -3.5 and 3.5 inclusive, and the prefab is
					// placed at x = 17.
					float randomPosY = Random.Range(-3.5f, 3.5f);
					Instantiate(eggsSpawn[8], new Vector3(17.0f, randomPosY, 0.0f), Quaternion.identity);
					currentTimeToInstantiateForceFieldBoss_3 = 0.0f;
				}
				
			}

		}
		else if(Application.loadedLevelName == "Level_3")
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
			{
				currentTimeToInstantiateForceFieldBoss_3 += Time.deltaTime;
				currentTimeToInstantiateMissileBoss_3 += Time.deltaTime;
				if(currentTimeToInstantiateForceFieldBoss_3 > timeToInstantiateForceFieldBoss_3)
				{
					float randomPosY = Random.Range(-3.5f, 3.5f);
					Instantiate(eggsSpawn[8], new Vector3(17.0f, randomPosY, 0.0f), Quaternion.identity);
					currentTimeToInstantiateForceFieldBoss_3 = 0.0f;
				}

				if(currentTimeToInstantiateMissileBoss_3 > timeToInstantiateMisileBoss_3)
				{
					float randomPosY = Random.Range(-3.5f, 3.5f);
					// The missile prefab is placed closer, at x = 11, at its own random height.
					Instantiate(eggsSpawn[9], new Vector3(11.0f, randomPosY, 0.0f), Quaternion.identity);
					currentTimeToInstantiateMissileBoss_3 = 0.0f;
				}
			}
		}

		// The eight slot timers advance only during a boss state, so they hold their values at
		// other times.
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 
		   || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			for(int i = 0 ; i< currentTimeToInstantiateEggs.Length; i++)
			{
				currentTimeToInstantiateEggs[i] += Time.deltaTime;
			}
			
			// The cap is checked once, before the eight slot checks. Several slots can fire in the
			// same frame, so the count can pass 50. Example: at 49, three ready slots bring it to
			// 52.
			if(qntInstantiate < 50)
			{
				// The comparison is strict, and the timer resets to 0, dropping any overshoot.
				// Example: with an interval of 2.0 and frames of 0.5, the timer reaches 2.0
				// without firing, fires at 2.5, and restarts from 0.
				if(currentTimeToInstantiateEggs[0] > timeToInstantiateEggs[0])
				{
					Instantiate(eggsSpawn[0]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[0] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[1] > timeToInstantiateEggs[1])
				{
					Instantiate(eggsSpawn[1]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[1] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[2] > timeToInstantiateEggs[2])
				{
					Instantiate(eggsSpawn[2]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[2] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[3] > timeToInstantiateEggs[3])
				{
					Instantiate(eggsSpawn[3]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[3] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[4] > timeToInstantiateEggs[4])
				{
					Instantiate(eggsSpawn[4]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[4] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[5] > timeToInstantiateEggs[5])
				{
					Instantiate(eggsSpawn[5]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[5] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[6] > timeToInstantiateEggs[6])
				{
					Instantiate(eggsSpawn[6]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[6] = 0.0f;
				}
				
				if(currentTimeToInstantiateEggs[7] > timeToInstantiateEggs[7])
				{
					Instantiate(eggsSpawn[7]);
					qntInstantiate ++;
					currentTimeToInstantiateEggs[7] = 0.0f;
				}
			}
		}
	}

}
