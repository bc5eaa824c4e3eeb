/*
 * Runs the third-level boss from the GameController's game state, read again every frame in
 * Update. In BOSS_LEVEL_3 it advances all shot timers, moves the boss along the left and right
 * waypoints, aims or resets three tagged weapons, and fires every weapon group whose flag is set.
 * In the switch-weapon and death states it first moves to rightWayPoints[2] and then plays an
 * Animator clip. The ChangeStateBossLevel methods restore BOSS_LEVEL_3, turn the Animator off and
 * enable the next weapon group. countHit, scoreCounter, bossParticles and the trigger particles
 * are inherited and shared with the base class.
 */
using UnityEngine;

public class BossLevel_3Behaviour : BossBehaviourBase
{

	public Animator[] weaponAnimation;
	public Transform[] weaponPosition;

	private float currentTimeToShotLeft;
	private float currentTimeToShotRight;

	public float timeToShotRight;
	public float timeToShotLeft;

	public GameObject[] bossBullet;

	private float currentTimeToShotBigRight;
	private float currentTimeToShotBigUpRight;
	private float currentTimeToShotBigUpLeft;

	public float timeToShotBigRight;
	public float timeToShotBigUpLeft;
	public float timeToShotBigUpRight;

	private float currentTimeToShotRightUp;
	private float currentTimeToShotRightDown;

	public float timeToShotRightUp;
	public float timeToShotRightDown;

	public bool canRightAim;

	public bool canBigRightAim;

	public bool canBigLeftAim;

	public Transform[] leftWayPoints;
	public Transform[] rightWayPoints;
	public float smooth;

	public bool canFollowWayPointLeft;

	public bool followUp;
	public bool followDown;

	private int sortWay;

	public bool canSpinWeapon;

	public GameObject lifeBar;
	public GameObject lifeBarBorder;

	public bool canUseSpinWeapon;

	public GameObject leftWeaponSpin;

	public float spinSpeed;

	public bool switchWeapon_1;
	public bool switchWeapon_2;
	public bool switchWeapon_3;

	public bool canForward;

	private bool startTimeToFollowUpDown;

	public float currentTimeFollowUpDown;

	private float[] currentTimeToShotSpinWeapon = new float[4];
	public float[] timeToShotSpinWeapon = new float[4];

	public GameObject[] crack;
	public GameObject[] tail;

	public bool canUseBigRightWeapon;

	public bool canUseBigUp;

	public bool canUseExtraWeapons;

	public GameObject[] objectsToHide;

	void Start ()
	{
		// bossParticles[2] stays hidden until countHit reaches 150 in Update, which reactivates it
		// along with the death explosion.
		bossParticles[2].SetActive(false);
		base.Start();
		// The achievement id goes through PlayerPrefs and is read straight back, so the stored key
		// always holds the id last requested.
		PlayerPrefs.SetInt("IdAchievements",9);
		SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));
	}

	public void AddDamage (float damage)
	{
		// Only the y scale shrinks, by exactly damage, with no clamp. The caller's values decide
		// how many hits empty the bar: from a y scale of 1, damage 0.01 empties it after 100
		// calls.
		lifeBar.transform.localScale = new Vector3(lifeBar.transform.localScale.x, lifeBar.transform.localScale.y - damage, 1);
	}

	void Update ()
	{
		// This runs before the BOSS_LEVEL_3 branch below, which sets BOSS_DEATH in the same frame
		// once countHit is 150 or more. So this reward block runs in only that one frame and stops
		// once the state changes.
		if (countHit >= 150 && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			SocialAPI.SocialApiProperties.SendScoresLeaderboard(scoreCounter.score);

			scoreCounter.countKilledEnemies ++;
			SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);
			
			SocialAPI.SocialApiProperties.ActiveIncrementalAchievement(3);
			
			PlayerPrefs.SetInt("IdAchievements",10);
			SocialAPI.SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));

		}
		// Each flag re-sends its state every frame while true. The matching ChangeStateBossLevel
		// method clears it, and without that the boss would keep being pulled back into the switch
		// state.
		if (switchWeapon_1)
		{
			GameController.GameControllerProperties.SwitchGameState(GameState.SWITCH_WEAPON_1);
		}
		if (switchWeapon_2)
		{
			GameController.GameControllerProperties.SwitchGameState(GameState.SWITCH_WEAPON_2);
		}
		if (switchWeapon_3)
		{
			GameController.GameControllerProperties.SwitchGameState(GameState.SWITCH_WEAPON_3);
		}

		if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_COME_IN || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			lifeBar.SetActive(true);
			lifeBarBorder.SetActive(true);
		}
		else
		{
			lifeBarBorder.SetActive(false);
			lifeBar.SetActive(false);
		}

		// Every timer accumulates whether or not its weapon is enabled. A group switched on later
		// can therefore fire on its first frame if its timer has already passed its interval.
		if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			currentTimeToShotLeft += Time.deltaTime;
			currentTimeToShotRight += Time.deltaTime;
			currentTimeToShotBigRight += Time.deltaTime;
			currentTimeToShotBigUpRight += Time.deltaTime;
			currentTimeToShotBigUpLeft += Time.deltaTime;
			currentTimeToShotRightUp += Time.deltaTime;
			currentTimeToShotRightDown += Time.deltaTime;

			for (int i = 0; i < currentTimeToShotSpinWeapon.Length; i ++)
			{
				currentTimeToShotSpinWeapon[i] += Time.deltaTime;
			}


			// These are equality checks, so each crack appears and its tail hides on frames where
			// countHit is exactly 90 or 120.
			if(countHit == 90)
			{
				crack[0].SetActive(true);
				tail[0].SetActive(false);
			}

			if (countHit == 120)
			{
				crack[1].SetActive(true);
				tail[1].SetActive(false);
			}

			if (countHit >= 150)
			{
				crack[2].SetActive(true);
				Instantiate(bossParticles[1], gameObject.transform.position, gameObject.transform.rotation);
				bossParticles[2].SetActive(true);
				GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_DEATH);
			}

			// A single true canForward starts a new left leg: it picks a random left waypoint and
			// starts the up/down timer, then clears itself so the choice is made once per leg.
			if (canForward)
			{
				// The int overload of Random.Range excludes the upper bound, giving 0 to 5; each
				// pair of values selects one of the three left waypoints.
				sortWay = Random.Range(0,6);
				canFollowWayPointLeft = true;
				followUp = false;
				followDown = false;
				startTimeToFollowUpDown = true;
				canForward = false;
			}
		
			if (startTimeToFollowUpDown)
			{
				currentTimeFollowUpDown += Time.deltaTime;
			}
		
			if (canForward == false)
			{
				// Equality works here because MoveTowards returns the exact target once it is
				// within one step. Arriving at any left waypoint ends the left leg.
				if (transform.position == leftWayPoints[0].position || transform.position == leftWayPoints[1].position || transform.position == leftWayPoints[2].position)
				{
					canFollowWayPointLeft = false;

					// 0 or 1 out of 0 to 3 gives an even chance of heading to the upper or lower
					// right waypoint.
					int sort = Random.Range(0, 4);

					if (sort == 0 ||sort == 1)
					{
						followUp = true;
						followDown = false;
					}
					else
					{
						followDown = true;
						followUp = false;
					}
					currentTimeFollowUpDown = 0;
					startTimeToFollowUpDown = false;
				}
			}
		
			// The left leg runs at speed 11. smooth keeps that value after arrival, so the first
			// leg toward a right waypoint also runs at 11 until a right waypoint resets it to 6.
			if (canFollowWayPointLeft == true && followUp == false && followDown == false)
			{
				smooth = 11;
				if (sortWay == 0 || sortWay == 1)
				{
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[0].position, smooth * Time.deltaTime);
					if (transform.position == leftWayPoints[0].position)
					{
						canForward = false;
					}
				}
				if(sortWay == 2 || sortWay == 3)
				{
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[1].position, smooth * Time.deltaTime);
					if (transform.position == leftWayPoints[1].position)
					{
						canForward = false;
					}
				}
				if(sortWay == 4 || sortWay == 5 || sortWay == 6)
				{
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[2].position, smooth * Time.deltaTime);
					if (transform.position == leftWayPoints[2].position)
					{
						canForward = false;
					}
				}
			}

			// Reaching rightWayPoints[0] sends the boss toward [1], and reaching [1] sends it
			// back. The boss keeps oscillating between them until canForward starts a new left
			// leg.
			if (transform.position == rightWayPoints[0].position)
			{
				smooth = 6;
				followUp = false;
				followDown = true;
			}
			else
			{
				if (transform.position == rightWayPoints[1].position)
				{
					smooth = 6;
					followUp = true;
					followDown = false;
				}
			}
			if(followUp == true && canFollowWayPointLeft == false && followDown == false)
			{
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[0].position, smooth * Time.deltaTime);
			}

			if(followDown == true && canFollowWayPointLeft == false && followUp == false)
			{
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[1].position, smooth * Time.deltaTime);
			}

			if (canRightAim == true)
			{
				// dir runs from the player to the weapon, so the weapon's local +x axis points
				// away from the player. For example, a player directly left of the weapon gives
				// dir (5, 0) and an angle of 0.
				Vector3 dir =  GameObject.FindGameObjectWithTag("RightWeapon").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}
			else
			{
				// When aiming is off, the weapon snaps back to its unrotated pose every frame.
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.identity;
			}
			if (canBigRightAim == true)
			{
				Vector3 dir =  GameObject.FindGameObjectWithTag("BigWeaponRight").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				GameObject.FindGameObjectWithTag("BigWeaponRight").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}
			else
			{
				GameObject.FindGameObjectWithTag("BigWeaponRight").transform.rotation = Quaternion.identity;
			}
			if (canBigLeftAim == true)
			{
				Vector3 dir =  GameObject.FindGameObjectWithTag("BigWeaponLeft").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				GameObject.FindGameObjectWithTag("BigWeaponLeft").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}
			else
			{
				GameObject.FindGameObjectWithTag("BigWeaponLeft").transform.rotation = Quaternion.identity;
			}


			if (canSpinWeapon)
			{
				weaponAnimation[1].enabled = true;

				// The strict > means an interval of 0 fires on every frame that has a positive
				// deltaTime.
				if (currentTimeToShotLeft > timeToShotLeft)
				{
					ShotBulletLeft(bossBullet[0], weaponPosition[1], triggerParticle);
					currentTimeToShotLeft = 0;
				}
			}
			else
			{
				weaponAnimation[1].enabled = false;
			}

			if (canUseSpinWeapon)
			{
				// Rotating the parent turns all four spin muzzles, weaponPosition[2] to [5]. Each
				// bullet takes its muzzle's rotation, so the shots fan out as the weapon spins.
				leftWeaponSpin.transform.Rotate(0, 0, spinSpeed * Time.deltaTime);
				if (currentTimeToShotSpinWeapon[0] > timeToShotSpinWeapon[0])
				{
					ShotBulletLeft(bossBullet[1], weaponPosition[2], triggerParticle);
					currentTimeToShotSpinWeapon[0] = 0;
				}
				if (currentTimeToShotSpinWeapon[1] > timeToShotSpinWeapon[1])
				{
					ShotBulletLeft(bossBullet[1], weaponPosition[3], triggerParticle);
					currentTimeToShotSpinWeapon[1] = 0;
				}
				if (currentTimeToShotSpinWeapon[2] > timeToShotSpinWeapon[2])
				{
					ShotBulletLeft(bossBullet[1], weaponPosition[4], triggerParticle);
					currentTimeToShotSpinWeapon[2] = 0;
				}
				if (currentTimeToShotSpinWeapon[3] > timeToShotSpinWeapon[3])
				{
					ShotBulletLeft(bossBullet[1], weaponPosition[5], triggerParticle);
					currentTimeToShotSpinWeapon[3] = 0;
				}
			}
	
			// The big right shot replaces the normal right shot on the same muzzle and animator.
			// Each has its own timer and interval.
			if (canUseBigRightWeapon == false)
			{
				if (currentTimeToShotRight > timeToShotRight)
				{
					ShotBullet(bossBullet[0], weaponPosition[0], triggerParticle);
					weaponAnimation[0].SetTrigger("CanShotBoss");
					currentTimeToShotRight = 0;
				}
			}
			else
			{
				if (currentTimeToShotBigRight > timeToShotBigRight)
				{
					ShotBulletBigRight(bossBullet[2], weaponPosition[0], triggerBigBulletParticle);
					weaponAnimation[0].SetTrigger("CanShotBoss");
					currentTimeToShotBigRight = 0;
				}
			}

			if (canUseBigUp == true)
			{
				if (currentTimeToShotBigUpRight > timeToShotBigUpRight)
				{
					ShotBullet(bossBullet[3], weaponPosition[6], triggerBigBulletParticle);
					weaponAnimation[4].SetTrigger("CanShotBig");
					currentTimeToShotBigUpRight = 0;
				}
				if (currentTimeToShotBigUpLeft > timeToShotBigUpLeft)
				{
					ShotBullet(bossBullet[3], weaponPosition[7], triggerBigBulletParticle);
					weaponAnimation[5].SetTrigger("CanShotBig");
					currentTimeToShotBigUpLeft = 0;
				}
			}

			if (canUseExtraWeapons == true)
			{
				if (currentTimeToShotRightUp > timeToShotRightUp)
				{
					ShotBullet(bossBullet[0], weaponPosition[8], triggerParticle);
					weaponAnimation[2].SetTrigger("CanShotBoss");
					currentTimeToShotRightUp = 0;
				}
				if (currentTimeToShotRightDown > timeToShotRightDown)
				{
					ShotBullet(bossBullet[0], weaponPosition[9], triggerParticle);
					weaponAnimation[3].SetTrigger("CanShotBoss");
					currentTimeToShotRightDown = 0;
				}
			}
		}
		else  if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_1)
		{
			// In every switch or death state the boss first travels to rightWayPoints[2] at the
			// current smooth. The animation starts only on frames where it sits exactly there.
			GoRightWayPoint();
			if (transform.position == rightWayPoints[2].position)
			{
				SwitchWeapon_1 ();     		
			}
		}
		else  if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_2)
		{
			GoRightWayPoint();		
			if (transform.position == rightWayPoints[2].position)
			{
				SwitchWeapon_2 ();		
			}
		}
		else  if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.SWITCH_WEAPON_3)
		{
			GoRightWayPoint();		
			if (transform.position == rightWayPoints[2].position)
			{
				SwitchWeapon_3 ();		
			}
		}
		else if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH)
		{
			GoRightWayPoint();
			if (transform.position == rightWayPoints[2].position)
			{
				GoBossDeath();
			}
		} 
		else if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
		{
			// On game over the boss is moved to a fixed position, keeping its own z.
			this.transform.position = new Vector3(4.917455f, -8.200038f, transform.position.z);
		}
	}

	private void SwitchWeapon_1 ()
	{
		// Turning canSpinWeapon off stops weaponAnimation[1] and the timed left shots from the
		// next BOSS_LEVEL_3 frame on.
		canSpinWeapon = false;
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("Boss_1SwitchWeapon");
	}

	private void SwitchWeapon_2 ()
	{
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("SwitchBigRightWeapon");
	}

	private void SwitchWeapon_3 ()
	{
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("SwitchBigUpWeapon");
	}

	private void GoBossDeath ()
	{
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("BossDeadthLevel_3");
	}

	private void GoRightWayPoint ()
	{
		transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[2].position, smooth * Time.deltaTime);
	}

	private void ChangeStateGameOver()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
	}

	public void ChangeStateBossComeIn()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_3);
		GetComponent<Animator>().enabled = false; 
	}

	private void ChangeStateBossLevel_1()
	{
		// Returns to the fight with the spin weapon enabled. Clearing switchWeapon_1 keeps Update
		// from forcing SWITCH_WEAPON_1 again.
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_3);
		canUseSpinWeapon = true;
		switchWeapon_1 = false;
		GetComponent<Animator>().enabled = false; 
	}

	/// <summary>
	/// After this, the big right shot replaces the normal right shot, and objectsToHide[2] is shown
	/// at unit scale while [0] is hidden.
	/// </summary>
	private void ChangeStateBossLevel_3_1()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_3);
		canUseBigRightWeapon = true;
		switchWeapon_2 = false;
		GetComponent<Animator>().enabled = false; 

		objectsToHide[0].SetActive(false);
		objectsToHide[2].SetActive(true);
		objectsToHide[2].transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// This adds the two upward big guns and shows objectsToHide[1] too. It repeats the [0] and [2]
	/// changes so the result does not depend on the earlier switch having run.
	/// </summary>
	private void ChangeStateBossLevel_3_2()
	{
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_3);
		canUseBigUp = true;
		switchWeapon_3 = false;
		GetComponent<Animator>().enabled = false; 

		objectsToHide[1].SetActive(true);
		objectsToHide[0].SetActive(false);
		objectsToHide[2].SetActive(true);
		objectsToHide[2].transform.localScale = new Vector3(1, 1, 1);
	}

	public void ShotBulletLeft (GameObject bullet, Transform bulletPosition, GameObject particle)
	{
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		// The bullet takes the muzzle's rotation, so aimed and spinning weapons steer their shots.
		// The particle keeps the prefab's own rotation.
		Instantiate(bullet, bulletPosition.position, bulletPosition.rotation);
		Instantiate(particle, bulletPosition.position, particle.transform.rotation);
	}

	public void ShotBullet (GameObject bullet, Transform bulletPosition, GameObject particle)
	{
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		Instantiate(bullet, bulletPosition.position, bulletPosition.rotation);
		Instantiate(particle, bulletPosition.position, particle.transform.rotation);
	}

	/// <summary>
	/// This differs from ShotBullet only in the sound it plays.
	/// </summary>
	public void ShotBulletBigRight (GameObject bullet, Transform bulletPosition, GameObject particle)
	{
		SoundManager.PlaySound(SoundState.BOSS_BIG_WEAPON);
		Instantiate(bullet, bulletPosition.position, bulletPosition.rotation);
		Instantiate(particle, bulletPosition.position, particle.transform.rotation);
	}

	public override void OnTriggerEnter2D (Collider2D coll)
	{
		// Touching the boss body hurts the player only in BOSS_LEVEL_3 and never damages the boss.
		if (coll.gameObject.tag == "Player" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{
			if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == false)
			{
				// CountHit is raised only while it is below 3, so it stops at 3. CountLife drops
				// on every unshielded touch with no lower bound here.
				if (PlayerPrefs.GetInt("CountHit") < 3)
				{	
					PlayerPrefs.SetInt("CountHit", PlayerPrefs.GetInt("CountHit") + 1);
				}
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
				PlayerPrefs.SetInt("CountLife", PlayerPrefs.GetInt("CountLife") - 1);
				SoundManager.PlaySound(SoundState.HIT_PLAYER);
				if (scoreCounter.score > 0)
				{			
					// The score loses 50 but never goes below zero: a score of 30 becomes 0.
					scoreCounter.score = Mathf.Max(scoreCounter.score - 50, 0);
					Instantiate(showHitScore[1], transform.position, transform.rotation);
				}
			}
		}		
		
		// A shielded touch rewards the player instead: it counts a shield hit and adds 20 points.
		if (coll.gameObject.tag == "ForceCamp" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
		{	
			if(coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp == true)
			{
				SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
				coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp++;

				scoreCounter.score += 20;
				Instantiate(showHitScore[0], transform.position, transform.rotation);
			}
		}
	}
}
