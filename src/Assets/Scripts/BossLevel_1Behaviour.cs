/*
 * Drives the first boss. Each frame, Update reads the global game state. In BOSS_LEVEL_1 it
 * advances shot and aim timers, shows damage cracks as countHit rises, roams between waypoints and
 * fires its guns. Movement is a small flag machine: canForward picks one of three left waypoints,
 * arrival there picks an up or down run, and the two right waypoints bounce the boss between each
 * other. In SWITCH_WEAPON_1 or BOSS_DEATH it glides to rightWayPoints[2] and hands over to an
 * Animator clip, and the ChangeState methods switch the state back and turn the Animator off.
 * OnTriggerEnter2D scores contact with the player or with its force field.
 */
using UnityEngine;

public class BossLevel_1Behaviour : BossBehaviourBase {

	public Animator[] weaponAnimation;
	public Transform[] weaponPosition;
	public GameObject[] bossBullet;
	
	/// <summary>
	/// Seconds since each gun last fired. Each is compared with its public interval and reset to
	/// zero on a shot, so any time left over past the interval is dropped.
	/// </summary>
	private float currentTimeToShotLeft;
	private float currentTimeToShotRight;

	public float timeToShotRight;
	public float timeToShotLeft;

	public bool canAim;

	public Transform[] leftWayPoints;
	public Transform[] rightWayPoints;

	public float smooth;
	
	public bool canFollowWayPointLeft;
	public bool followUp;
	public bool followDown;

	/// <summary>
	/// Chosen by Random.Range(0,6), so it is 0 to 5. The pairs 0-1, 2-3 and 4-5 pick
	/// leftWayPoints[0], [1] and [2], each with one chance in three.
	/// </summary>
	int sortWay;

	public bool canSpinWeapon;

	public GameObject lifeBar;
	public GameObject lifeBarBorder;

	public bool canUseSpinWeapon;

	public GameObject leftWeaponSpin;

	public float spinSpeed;

	public bool isCutScene;

	public bool canForward;

	bool startTimeToFollowUpDown;
	public float currentTimeFollowUpDown;

	public GameObject[] crack;

	/// <summary>
	/// Counts up only in BOSS_LEVEL_1, and this class never resets it or canAim, so once it passes
	/// timeToAim the right weapon keeps aiming.
	/// </summary>
	float currentTimeToAim;
	public float timeToAim;

	/// <summary>
	/// One timer per spin-weapon muzzle, weaponPosition[2] to [5]. They tick even while
	/// canUseSpinWeapon is false, so a muzzle whose interval has already passed fires on the first
	/// frame the spin weapon is enabled.
	/// </summary>
	float [] currentTimeToShotSpinWeapon = new float[4];
	public float [] timeToShotSpinWeapon = new float[4];

	// Use this for initialization
	void Start () {

		// The particle object at index 2 is hidden before the base start-up and is shown again
		// only on the frame the boss dies.
		bossParticles[2].SetActive(false);
		base.Start ();

		// The achievement id is stored in PlayerPrefs and read straight back for the request.
		PlayerPrefs.SetInt ("IdAchievements", 6);
		SocialAPI.SocialApiProperties.RequestAchievements (PlayerPrefs.GetInt ("IdAchievements"));

	}

	public void AddDamage(float damage){
		
		// Shrinks the bar by lowering only its y scale, keeping x and forcing z to 1; for example,
		// y 1.0 with damage 0.05 becomes 0.95.
		lifeBar.transform.localScale = new Vector3 (lifeBar.transform.localScale.x,lifeBar.transform.localScale.y - damage,1.0f);

	}

	// Update is called once per frame
	void Update () {

		// Reporting runs while countHit is at least 101 in BOSS_LEVEL_1. The death check below
		// switches to BOSS_DEATH in the same frame, so if that switch takes effect at once, this
		// fires on one frame only.
		if(countHit >= 101 && GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1){
			
			SocialAPI.SocialApiProperties.SendScoresLeaderboard(scoreCounter.score);
			scoreCounter.countKilledEnemies++;
			SocialAPI.SocialApiProperties.SendKilledEnemiesLeaderboard(scoreCounter.countKilledEnemies);
			SocialAPI.SocialApiProperties.ActiveIncrementalAchievement(1);
		}

		// While isCutScene is set, the state is forced to SWITCH_WEAPON_1 every frame; only
		// ChangeStateBossLevel_1 clears it.
		if (isCutScene) {

			GameController.GameControllerProperties.SwitchGameState (GameState.SWITCH_WEAPON_1);
		}

		// The life bar and its border are visible only during the entry and the fight itself.
		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_COME_IN ||
		    GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1) {
			
			lifeBar.SetActive (true);
			lifeBarBorder.SetActive (true);

		} else {

			lifeBarBorder.SetActive (false);
			lifeBar.SetActive (false);
		}

		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1) {

			currentTimeToShotLeft += Time.deltaTime;
			currentTimeToShotRight += Time.deltaTime;

			currentTimeToAim += Time.deltaTime;

			if(currentTimeToAim > timeToAim){

				canAim = true;
			}

			for (int i = 0; i < currentTimeToShotSpinWeapon.Length; i++) {

				currentTimeToShotSpinWeapon[i] += Time.deltaTime;
			}


			// Exact equality: a crack appears only on a frame where countHit is exactly 50 or 90,
			// and it stays active afterwards because nothing here hides it.
			if(countHit == 50){

				crack[0].SetActive(true);
			}

			if(countHit == 90){
				
				crack[1].SetActive(true);
			}

			if(countHit >= 101){
				
				crack[2].SetActive(true);
				Instantiate(bossParticles[1],transform.position,transform.rotation);
				bossParticles[2].SetActive(true);
				GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_DEATH);
				
			}


			// A forward request is consumed at once. It picks the left target, clears both
			// vertical runs and starts the up/down timer.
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

				// Arriving at any left waypoint ends the leg and picks the vertical run.
				// Random.Range(0,4) gives 0 to 3, so 0 or 1 means up and 2 or 3 means down, at
				// even odds; the timer is then zeroed and stopped.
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
			
			// Left legs move at 7 units per second. MoveTowards lands exactly on the target, so
			// the equality tests can succeed. The Vector2 result sets z to 0, so arrival only
			// matches waypoints that sit at z 0.
			if(canFollowWayPointLeft && !followUp && !followDown){
				
				
				smooth = 7;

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
			
			
			
			// The two right waypoints form a bounce. Reaching [0] turns the run down toward [1],
			// and reaching [1] turns it up toward [0], at 2 units per second.
			if(transform.position == rightWayPoints[0].position){
				
				smooth = 2;
				followUp  = false;
				followDown = true;
				
			}else if(transform.position == rightWayPoints[1].position){
				
				smooth = 2;
				followUp  = true;
				followDown = false;
				
			}
			
			if(followUp && !canFollowWayPointLeft && !followDown){
				
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[0].position,smooth * Time.deltaTime);
				
			}
			
			if(followDown && !canFollowWayPointLeft && !followUp){
				
				transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[1].position,smooth * Time.deltaTime);
				
			}

			// dir points from the player to the weapon, so the weapon's x axis turns away from the
			// player. Atan2 returns radians, and multiplying by 180/π gives degrees; for example,
			// dir (1,1) gives 45. Without aim, the rotation is reset every frame.
			if(canAim){
				
				Vector3 dir = GameObject.FindGameObjectWithTag("RightWeapon").transform.position - GameObject.FindGameObjectWithTag("Player").transform.position;
				float angle = Mathf.Atan2(dir.y, dir.x) * (180.0f/Mathf.PI);
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);				
				
			}else{
				
				GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation = Quaternion.identity;	
			}

	


			// The left gun animates and fires bossBullet[0] only while canSpinWeapon holds. Its
			// timer runs regardless, so the first shot after enabling can come at once.
			if(canSpinWeapon){

				weaponAnimation[1].enabled = true;

				//Shot
				
				if(currentTimeToShotLeft > timeToShotLeft){
					
					ShotBulletLeft(bossBullet[0],weaponPosition[1]);

					currentTimeToShotLeft = 0;
				}

			}else{

				weaponAnimation[1].enabled = false;
			}

				
				
			// After the weapon switch, the left spinner turns spinSpeed degrees per second about
			// z, and each of its four muzzles fires bossBullet[1] on its own interval.
			if(canUseSpinWeapon){


				leftWeaponSpin.transform.Rotate (0, 0, spinSpeed * Time.deltaTime);
			

				//Shot
				
				if(currentTimeToShotSpinWeapon[0] > timeToShotSpinWeapon[0]){
					
					ShotBulletLeft(bossBullet[1],weaponPosition[2]);
					
					currentTimeToShotSpinWeapon[0] = 0;
				}


				if(currentTimeToShotSpinWeapon[1] > timeToShotSpinWeapon[1]){
					
					ShotBulletLeft(bossBullet[1],weaponPosition[3]);
					
					currentTimeToShotSpinWeapon[1] = 0;
				}



				if(currentTimeToShotSpinWeapon[2] > timeToShotSpinWeapon[2]){
					
					ShotBulletLeft(bossBullet[1],weaponPosition[4]);
					
					currentTimeToShotSpinWeapon[2] = 0;
				}


				if(currentTimeToShotSpinWeapon[3] > timeToShotSpinWeapon[3]){
					
					ShotBulletLeft(bossBullet[1],weaponPosition[5]);
					
					currentTimeToShotSpinWeapon[3] = 0;
				}
				
				
			}
			
			//Shot
			
			if(currentTimeToShotRight > timeToShotRight){
				
				// The right gun fires on every fight frame once its interval has passed, whatever
				// the other flags are, and triggers its firing animation.
				ShotBullet(bossBullet[0],weaponPosition[0]);
				weaponAnimation[0].SetTrigger("CanShotBoss");

				currentTimeToShotRight = 0;
			}
			
		
		}else if(GameController.GameControllerProperties.GetCurrentGameState () == GameState.SWITCH_WEAPON_1){

			// Both transition states first glide to rightWayPoints[2] at the last smooth value
			// set, then start the matching clip on arrival.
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

			// On game over the boss is parked at a fixed position, keeping its z.
			transform.position = new Vector3(4.917455f,-8.200038f,transform.position.z);
		}
	}

	/// <summary>
	/// Stops the left gun and lets the Animator take over the transform with the weapon-switch
	/// clip.
	/// </summary>
	void GoCutScene(){
		
		canSpinWeapon = false;
		//Animation

		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("Boss_1SwitchWeapon");
	}

	void GoBossDeath(){

		GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().Play("BossDeadthLevel_1");

	}
	
	void GoRightWayPoint(){
		
		transform.position = Vector2.MoveTowards(transform.position, rightWayPoints[2].position,smooth * Time.deltaTime);	
	}

	void ChangeStateGameOver(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.GAME_OVER);
		
	}
	
	void ChangeStateBossComeIn(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_1);
		GetComponent<Animator>().enabled = false;
		
	}
	
	/// <summary>
	/// Ends the cut scene. It returns to the fight, arms the spin weapon and clears isCutScene so
	/// Update stops forcing SWITCH_WEAPON_1. It then disables the Animator so movement goes back to
	/// script.
	/// </summary>
	void ChangeStateBossLevel_1(){
		
		GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_1);
		canUseSpinWeapon = true;
		isCutScene = false;
		GetComponent<Animator>().enabled = false;
	}
	


	/// <summary>
	/// Plays the shot sound and spawns the bullet at the muzzle's position and rotation. The flash
	/// particle uses the muzzle position but its prefab's own rotation. ShotBullet does exactly the
	/// same.
	/// </summary>
	public void ShotBulletLeft(GameObject bullet, Transform bulletPosition){
		
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		
		Instantiate(bullet,bulletPosition.position,bulletPosition.rotation);
		Instantiate(triggerParticle,bulletPosition.position,triggerParticle.transform.rotation);
		
	}
	
	public void ShotBullet(GameObject bullet, Transform bulletPosition){
		
		SoundManager.PlaySound(SoundState.BOSS_SHOT);
		
		Instantiate(bullet,bulletPosition.position,bulletPosition.rotation);
		Instantiate(triggerParticle,bulletPosition.position,triggerParticle.transform.rotation);

		
	}
		
	/// <summary>
	/// Contact with the player body only counts in BOSS_LEVEL_1 and only while the force field is
	/// off.
	/// </summary>
	public override void OnTriggerEnter2D(Collider2D coll){ 

		if (coll.gameObject.tag == "Player" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 && !coll.gameObject.GetComponentInParent<PlayerBehaviour> ().usingForceCamp) {

			// CountHit is raised but held at 3, so 2 becomes 3 and 3 stays 3. CountLife drops by
			// one on every such contact.
			if(PlayerPrefs.GetInt("CountHit") < 3){

				PlayerPrefs.SetInt("CountHit",PlayerPrefs.GetInt("CountHit") + 1);
			}

			coll.gameObject.GetComponentInParent<PlayerBehaviour>().canHitAnimation = true;
			
			PlayerPrefs.SetInt("CountLife",PlayerPrefs.GetInt("CountLife") - 1);
			
			SoundManager.PlaySound(SoundState.HIT_PLAYER);

			// The penalty is 50, clamped at zero, so 30 becomes 0. The popup appears only if there
			// was score to lose.
			if(scoreCounter.score > 0){

				scoreCounter.score = Mathf.Max(scoreCounter.score - 50, 0);

				Instantiate(showHitScore[1],transform.position,transform.rotation);
			}
			
		}
		
		else if(coll.gameObject.tag == "ForceCamp" && GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 && coll.gameObject.GetComponentInParent<PlayerBehaviour>().usingForceCamp){
			
			// A hit on the active force field instead rewards 20 points and counts toward the
			// player's force-field hits.
			SoundManager.PlaySound(SoundState.HIT_CAMP_FORCE);
			
			coll.gameObject.GetComponentInParent<PlayerBehaviour>().countHitForceCamp ++;
			
			scoreCounter.score += 20;
			
			Instantiate(showHitScore[0],transform.position,transform.rotation);
		}
	}
}
