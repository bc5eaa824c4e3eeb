/*
 * Runs the second boss with the same per-frame state machine as the first. In BOSS_LEVEL_2 it
 * ticks four gun timers, shows cracks and hides tail pieces as countHit rises, roams between left
 * and right waypoints and fires. It turns two weapons, found by tag, according to the player's
 * position, and adds an upper and a lower gun while canUseExtraWeapons is set. On SWITCH_WEAPON_1
 * or BOSS_DEATH it glides to rightWayPoints[2] and plays an Animator clip, and the ChangeState
 * methods restore BOSS_LEVEL_2 and disable the Animator. OnTriggerEnter2D applies player-contact
 * penalties and force-field rewards.
 */
using UnityEngine;

public class BossLevel_2Behaviour : BossBehaviourBase {
	
	public Animator[] weaponAnimation;
	public Transform[] weaponPosition;
	public GameObject[] bossBullet;

	/// <summary>
	/// Seconds since each of the four guns last fired. Each resets to zero when its gun shoots, and
	/// all of them tick during the fight even while a gun is disabled.
	/// </summary>
	private float currentTimeToShotLeft;
	private float currentTimeToShotRight;
	private float currentTimeToShotRightUp;
	private float currentTimeToShotRightDown;

	public float timeToShotRight;
	public float timeToShotRightUp;
	public float timeToShotRightDown;

	public float timeToShotLeft;
			

	public bool canRightAim;
	public bool canLeftAim;
	public Transform[] leftWayPoints;
	public Transform[] rightWayPoints;
	
	public float smooth;
	
	public bool canFollowWayPointLeft;
	public bool followUp;
	public bool followDown;
	
	public bool canUseExtraWeapons;

	public GameObject lifeBar;
	public GameObject lifeBarBorder;

	/// <summary>
	/// 0 to 5 from Random.Range(0,6); the pairs 0-1, 2-3 and 4-5 pick leftWayPoints[0], [1] and
	/// [2].
	/// </summary>
	int sortWay;

	public bool isCutScene;

	public bool canForward;

	bool startTimeToFollowUpDown;
	public float currentTimeFollowUpDown;

	public GameObject[] crack;

	/// <summary>
	/// Tail pieces hidden one at a time at the damage thresholds.
	/// </summary>
	public GameObject[] tail;

	// Use this for initialization
	void Start () {

		// Index 2 of bossParticles stays hidden until the death frame shows it.
		bossParticles[2].SetActive(false);
		base.Start ();
	
	}
	
	public void AddDamage(float damage){
		
		// Damage lowers only the bar's y scale; for example, 0.8 minus 0.1 gives 0.7.
		lifeBar.transform.localScale = new Vector3 (lifeBar.transform.localScale.x,lifeBar.transform.localScale.y - damage,1.0f);
		
	}
	
	// Update is called once per frame
	void Update () {

		// The threshold here is 130. Leaderboards and achievement 2 are sent on frames that still
		// report BOSS_LEVEL_2, which the switch below normally ends in the same frame.
		if(countHit >= 130 && GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2){
			
			SocialAPI.SocialApiProperties.SendScoresLeaderboard(scoreCounter.score);
			scoreCounter.countKilledEnemies++;
			SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);
			SocialAPI.SocialApiProperties.ActiveIncrementalAchievement(2);
		}

		// isCutScene keeps forcing SWITCH_WEAPON_1, the same state the first boss uses, until
		// ChangeStateBossLevel_2 clears it.
		if (isCutScene) {
			
			GameController.GameControllerProperties.SwitchGameState (GameState.SWITCH_WEAPON_1);
		}

		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_COME_IN ||
		    GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2) {
			
			lifeBar.SetActive (true);
			lifeBarBorder.SetActive (true);

		} else {

			lifeBarBorder.SetActive (false);
			lifeBar.SetActive (false);
		}


		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2) {

			currentTimeToShotLeft += Time.deltaTime;
			currentTimeToShotRight += Time.deltaTime;
			currentTimeToShotRightUp += Time.deltaTime;
			currentTimeToShotRightDown += Time.deltaTime;


			// At exactly 80 and 120 hits, a crack appears and a tail piece is hidden; frames with
			// any other count leave them as they were.
			if(countHit == 80){
				
				crack[0].SetActive(true);
				tail[0].SetActive(false);
			}
			
			if(countHit == 120){
				
				crack[1].SetActive(true);
				tail[1].SetActive(false);
			}

			// From 130 hits on, the last crack shows, the death burst spawns, particle 2 is shown
			// and BOSS_DEATH is entered, which the next frame's state branch acts on.
			if(countHit >= 130){
				
				crack[2].SetActive(true);
				Instantiate(bossParticles[1],transform.position,transform.rotation);
				bossParticles[2].SetActive(true);
				GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_DEATH);
				
			}




			// canForward is a one-shot request consumed here; it starts the left leg and the
			// up/down timer.
			if(canForward){
				
				sortWay = Random.Range(0,6);
				
				canFollowWayPointLeft = true;
				followUp = false;
				followDown = false;
				startTimeToFollowUpDown = true;
				canForward = false;
				
			}
			
			if(startTimeToFollowUpDown){
				
				currentTimeFollowUpDown += Time.deltaTime;
			}
			
			if(!canForward){
				
				// On arrival at a left target, a draw from 0 to 3 chooses up (0 or 1) or down (2
				// or 3). Setting either flag stops the left leg, since the move below needs both
				// to be false.
				if(transform.position == leftWayPoints[0].position || transform.position == leftWayPoints[1].position || transform.position == leftWayPoints[2].position){
					
					
					canFollowWayPointLeft = false;
					
					int sort = Random.Range(0,4);
					
					if(sort == 0 || sort == 1){
						
						followUp = true;
						followDown = false;
						
					}else{
						
						followDown = true;
						followUp = false;
					}
					
					currentTimeFollowUpDown = 0;
					startTimeToFollowUpDown = false;
					
				}
			}
			
			if(canFollowWayPointLeft && !followUp && !followDown){
				
				// Left legs run at 9 units per second. The Vector2 result drops z to 0, so exact
				// arrival tests need waypoints at z 0.
				smooth = 9;

				if(sortWay == 0 || sortWay == 1){
					
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[0].position,smooth * Time.deltaTime);
					
					if(transform.position == leftWayPoints[0].position){
						
						canForward = false;
					}
					
				}
				
				if(sortWay == 2 || sortWay == 3){
					
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[1].position,smooth * Time.deltaTime);
					
					if(transform.position == leftWayPoints[1].position){
						
						canForward = false;
					}
				}
				
				if(sortWay == 4 || sortWay == 5 || sortWay == 6 ){
					
					transform.position = Vector2.MoveTowards(transform.position, leftWayPoints[2].position,smooth * Time.deltaTime);
					
					if(transform.position == leftWayPoints[2].position){
						
						canForward = false;
					}
				}	
			}   
			
			// Right waypoints [0] and [1] bounce the boss between them at 4 units per second:
			// followUp targets [0] and followDown targets [1].
			if(transform.position == rightWayPoints[0].position){
				
				smooth = 4;
				followUp  = false;
				followDown = true;
				
			}else if(transform.position == rightWayPoints[1].position){
				
				smooth = 4;
				followUp  = true;
				followDown = false;
				
			}
			
			if(followUp && !canFollowWayPointLeft && !followDown){
				
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[0].position,smooth * Time.deltaTime);
				
			}
			
			if(followDown && !canFollowWayPointLeft && !followUp){
				
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[1].position,smooth * Time.deltaTime);
				
			}
			
			// Each aim takes the weapon's position minus the player's, so the weapon's x axis
			// points away from the player; for example, dir (0,-1) yields -90 degrees. Turning aim
			// off snaps the weapon back to identity.
			if(canRightAim){
				
				Vector3 dir = GameObject.FindGameObjectWithTag("RightWeapon").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * (180.0f/Mathf.PI);
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);				
				
			}else{
				
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.identity;	
			}
			
			
			if(canLeftAim){
				
				Vector3 dir = GameObject.FindGameObjectWithTag("LeftWeapon").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * (180.0f/Mathf.PI);
				GameObject.FindGameObjectWithTag("LeftWeapon").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);				
				
			}else{
				
				GameObject.FindGameObjectWithTag("LeftWeapon").transform.rotation = Quaternion.identity;	
			}
			
			
			
			//Shot
			
			if(currentTimeToShotRight > timeToShotRight){
				
				// The main right gun always fires on its interval during the fight.
				ShotBullet(bossBullet[0],weaponPosition[0]);
				weaponAnimation[0].SetTrigger("CanShotBoss");

				currentTimeToShotRight = 0;
			}
			
			
			// The extra guns at weaponPosition[2] and [3] fire independently. Their timers keep
			// counting while they are disabled, so enabling them may fire at once.
			if(canUseExtraWeapons){
				
				if(currentTimeToShotRightUp > timeToShotRightUp){
					
					ShotBullet(bossBullet[0],weaponPosition[2]);
					weaponAnimation[2].SetTrigger("CanShotBoss");

					currentTimeToShotRightUp = 0;
				}
				
				if(currentTimeToShotRightDown > timeToShotRightDown){
					
					ShotBullet(bossBullet[0],weaponPosition[3]);
					weaponAnimation[3].SetTrigger("CanShotBoss");

					currentTimeToShotRightDown = 0;
				}
				
				
			}

			// The left gun fires bossBullet[1] from weaponPosition[1].
			if(currentTimeToShotLeft > timeToShotLeft){
				
				ShotBulletLeft(bossBullet[1],weaponPosition[1]);
				weaponAnimation[1].SetTrigger("CanShotBoss");

				currentTimeToShotLeft = 0;
			}

		}else if(GameController.GameControllerProperties.GetCurrentGameState () == GameState.SWITCH_WEAPON_1){
			
			// Glides to rightWayPoints[2] at whatever smooth was last set, then hands over to the
			// clip on arrival.
			GoRightWayPoint();
			
			if(transform.position == rightWayPoints[2].position){
				
				GoCutScene();
			}
			
		}else if(GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_DEATH){
			
			GoRightWayPoint();
			
			if(transform.position == rightWayPoints[2].position){
				
				GoBossDeath();
			}
		}else if(GameController.GameControllerProperties.GetCurrentGameState () == GameState.GAME_OVER){
			
			// Game over parks the boss at a fixed position, keeping its z.
			transform.position = new Vector3(4.917455f,-8.200038f,transform.position.z);
		}

	}
	
	/// <summary>
	/// Unlike the first boss, this leaves the gun flags alone and only starts the Animator clip.
	/// </summary>
	void GoCutScene(){
		
		//Animation
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("Boss_2SwitchWeapon");
	}
	
	void GoBossDeath(){
		
		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("BossDeadthLevel_2");

	}

	void GoRightWayPoint(){
		
		transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[2].position,smooth * Time.deltaTime);	
	}
	
	
	void ChangeStateGameOver(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
		
	}
	
	/// <summary>
	/// Enters the fight and disables the Animator so script movement works again.
	/// </summary>
	void ChangeStateBossComeIn(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_2);
		GetComponent<Animator>().enabled = false;
		
	}
	
	/// <summary>
	/// Clears isCutScene so Update stops forcing SWITCH_WEAPON_1, then returns control of the
	/// transform to the script.
	/// </summary>
	void ChangeStateBossLevel_2(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_2);
		isCutScene = false;
		GetComponent<Animator>().enabled = false;
	}
	
	
	public void ShotBulletLeft(GameObject bullet, Transform bulletPosition){
		
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		
		Instantiate(bullet,bulletPosition.position,bulletPosition.rotation);
		Instantiate(triggerParticle,bulletPosition.position,triggerParticle.transform.rotation);
		
	}
	
	/// <summary>
	/// Same body as ShotBulletLeft: the sound plays, the bullet spawns at the muzzle's pose, and
	/// the flash spawns at the muzzle position with the prefab's own rotation.
	/// </summary>
	public void ShotBullet(GameObject bullet, Transform bulletPosition){
		
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		
		Instantiate(bullet,bulletPosition.position,bulletPosition.rotation);
		Instantiate(triggerParticle,bulletPosition.position,triggerParticle.transform.rotation);
		
		
	}

	/// <summary>
	/// Player body contact outside the force field costs a life and up to 50 score. The CountHit
	/// preference is capped at 3, so 3 stays 3.
	/// </summary>
	public override void OnTriggerEnter2D(Collider2D coll){ 
		
		if (coll.gameObject.tag == "Player" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2  && !coll.gameObject.GetComponentInParent<PlayerBehaviour> ().usingForceCamp) {
			
			if(PlayerPrefs.GetInt("CountHit") < 3){
				
				PlayerPrefs.SetInt("CountHit",PlayerPrefs.GetInt("CountHit") + 1);
			}
			
			coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
			
			PlayerPrefs.SetInt("CountLife",PlayerPrefs.GetInt("CountLife") - 1);
			
			SoundManager.PlaySound(SoundState.HIT_PLAYER);
			
			// Score floors at 0, so 120 becomes 70 and 30 becomes 0; there is no popup when the
			// score was already 0.
			if(scoreCounter.score > 0){

				scoreCounter.score = Mathf.Max(scoreCounter.score - 50, 0);

				Instantiate(showHitScore[1],transform.position,transform.rotation);
			}
			
		}
		
		else if(coll.gameObject.tag == "ForceCamp" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 && coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp){
			
			// With the field up, a hit on it adds 20 score and one force-field hit to the player.
			SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
			
			coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp ++;
			
			scoreCounter.score += 20;
			
			Instantiate(showHitScore[0],transform.position,transform.rotation);
		}
	}
}
