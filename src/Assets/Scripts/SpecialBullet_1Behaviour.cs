/*
 * Moves a bullet and resolves its hits. Each frame it moves along its local x axis while the game
 * is in a playing or boss state, and it is removed once it passes x = 13 or the game enters a
 * transition, death or game-over state. On trigger contact it branches on the other object's tag.
 * During PLAY it adds hit counts and score to ordinary enemies; during the matching boss state it
 * damages a boss, adds four hits, and fires scripted boss events when the boss's hit count before
 * this bullet equals set values. Score, popups and particles come from inherited members, and
 * every accepted contact destroys the bullet.
 */
using UnityEngine;

/// <summary>
/// Boss hits here count four times each, with a per-boss damage amount and per-hit score that grow
/// from boss 1 to boss 3.
/// </summary>
public class SpecialBullet_1Behaviour : BulletBehaviourBase
{

	// Use this for initialization
	void Start ()
	{
		// Unity calls this class's own Start, so this forward is what lets the base class's
		// start-up work run; removing it would skip that work.
		base.Start ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The two checks are independent and their state lists do not overlap, so each frame a
		// bullet is either queued for removal by state or moved. In a state on neither list it
		// stays frozen in place. Past x = 13 in a moving state it is both moved and destroyed,
		// because Destroy takes effect only after the current Update loop.
		if (transform.position.x > 13f || GameController.GameControllerProperties.GetCurrentGameState () == GameState.SWITCH_WEAPON_1
				|| GameController.GameControllerProperties.GetCurrentGameState () == GameState.SWITCH_WEAPON_2 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.GAME_OVER
				|| GameController.GameControllerProperties.GetCurrentGameState () == GameState.SWITCH_WEAPON_3 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_DEATH
				|| GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_COME_IN || GameController.GameControllerProperties.GetCurrentGameState () == GameState.REVIVING) {
			// Any one of these states removes every live bullet of this type on its next frame,
			// wherever it is.
			Destroy (gameObject);
		}

		if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1
				|| GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_3) {
			// Translate works in local space by default, so a rotated bullet travels along its own
			// x axis. The step scales with frame time; for example, speed 10 at a deltaTime of
			// 0.02 s moves 0.2 units.
			transform.Translate (speed * Time.deltaTime, 0f, 0f);
		}
	}

	/// <summary>
	/// Each branch acts only in the one game state it checks, so a contact in any other state
	/// changes nothing and leaves the bullet alive to keep flying.
	/// </summary>
	public override void OnTriggerEnter2D (Collider2D coll)
	{
		// Bombs and blue enemies gain one hit count per bullet, paying 20 points and showing popup
		// index 0.
		if (coll.gameObject.tag == "EnemyBomb") {
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
				coll.gameObject.GetComponent<EnemyBombBehaviour> ().countHit++;
				scoreCounter.score += 20;
				Instantiate (showHitScore [0], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		} else if (coll.gameObject.tag == "EnemyBlu") {
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
				coll.gameObject.GetComponent<EnemyBluBehaviour> ().countHit++;
				scoreCounter.score += 20;
				Instantiate (showHitScore [0], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		} else if (coll.gameObject.tag == "EnemyRed") {
			// Red enemies gain three hit counts per bullet and pay 40 points with popup index 1.
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
				coll.gameObject.GetComponent<EnemyRedBehaviour> ().countHit += 3;
				if (coll.gameObject.GetComponentInParent<EnemyRedBehaviour> ().countHit < 3) {
					Instantiate (hitParticle [1], transform.position, transform.rotation);
				}
				scoreCounter.score += 40;
				Instantiate (showHitScore [1], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		} else if (coll.gameObject.tag == "EnemyRocket") {
			// Rockets gain three hit counts per bullet and pay 50 points with popup index 2.
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.PLAY) {
				coll.gameObject.GetComponent<EnemyRocketBehaviour> ().countHit += 3;
				if (coll.gameObject.GetComponentInParent<EnemyRocketBehaviour> ().countHit < 3) {
					Instantiate (hitParticle [1], transform.position, transform.rotation);
				}
				scoreCounter.score += 50;
				Instantiate (showHitScore [2], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		} else if (coll.gameObject.tag == "Boss_1") {
			// Boss branches share one order: hit sound and damage first, then checks that read the
			// count before this bullet's four hits are added, then the increment, score and popup.
			// Because the checks precede the increment, each fires only if the count equals its
			// value at the moment of contact. For example, a count of 90 here triggers the forward
			// move, a crack sound, the cut-scene flag, the red life bar and aiming, all in one
			// hit.
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_1) {
				SoundManager.PlaySound (SoundState.HIT_BOSS);
				// AddDamage fetches the boss with GetComponent on the touched object.
				// GetComponentInParent searches that object before its parents, so the lookups
				// below reach this same component.
				coll.gameObject.GetComponent<BossLevel_1Behaviour> ().AddDamage (0.0396f);
				// Hit particles are spawned only while the count is below 101.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit < 101) {
					Instantiate (hitParticle [1], transform.position, transform.rotation);
				} 

				// At most one value in this else-if chain can match a given hit; each match sets
				// canForward and plays the forward sound. A listed value that the count steps over
				// between hits never fires.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 30) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 40) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 45) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 50) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 55) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 70) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 80) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 85) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 90) {
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
				} else if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 95) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} 

				// Counts 50 and 90 are also forward values, so those hits play a crack sound on
				// top of the forward sound above.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 50) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				} 
                
				// At 100 the hit pays 500 extra, so with the 50 added below that contact scores
				// 550.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 100) {
					SoundManager.PlaySound (SoundState.BOSS_EXPLOSION);
					scoreCounter.score += 500;
				}
                
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 90) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				}

				// 60 is not a forward value, so at 60 this hit sets the spin-weapon flag alone.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 60) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canSpinWeapon = true;
				}

				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 90) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().isCutScene = true;
				}
				
				// The life bar turns red and aiming is enabled on the same hit that set the
				// cut-scene flag just above.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit == 90) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().lifeBar.GetComponent<SpriteRenderer> ().color = Color.red;
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().canAim = true;
				}
				// Unlike the equality checks, this holds for every hit from 95 upward, reassigning
				// spinSpeed to 200 each time.
				if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().countHit > 94) {
					coll.gameObject.GetComponentInParent<BossLevel_1Behaviour> ().spinSpeed = 200f;
				}

				// The count rises by 4 only after every check, so the next bullet's checks see the
				// raised value.
				coll.gameObject.GetComponent<BossLevel_1Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_1Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_1Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_1Behaviour> ().countHit++;
				// Each accepted hit on this boss pays 50 points and shows popup index 2.
				scoreCounter.score += 50;
				Instantiate (showHitScore [2], transform.position, transform.rotation);
				Destroy (gameObject);
			}

		} else if (coll.gameObject.tag == "Boss_2") {
			// The second boss follows the same order with smaller damage per hit, particles while
			// the count is below 130, forward values up to 125, and larger rewards.
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_2) {
				SoundManager.PlaySound (SoundState.HIT_BOSS);
				coll.gameObject.GetComponent<BossLevel_2Behaviour> ().AddDamage (0.0304f);
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit < 130) {
					Instantiate (hitParticle [1], transform.position, transform.rotation);
				} 
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 30) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 40) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 45) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 50) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 55) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 70) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 80) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 85) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 90) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 95) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 100) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 105) {
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 115) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 125) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} 

				// Crack sounds play at 80 and 120. At 80 this adds to a forward sound; at 120 it
				// plays alone, since 120 is not a forward value.
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 80) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				} 
                
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 120) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				} 
                
				// 50 is also a forward value, so this hit sets canForward, the cut-scene flag and
				// extra weapons together.
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 50) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().isCutScene = true;
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canUseExtraWeapons = true;
				}

				// 129 pays 1000 extra, making that contact 1100 with the 100 added below.
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 129) {
					SoundManager.PlaySound (SoundState.BOSS_EXPLOSION);
					scoreCounter.score += 1000;
				}
				
				// 60 matches no forward value, so this hit only turns the life bar red and enables
				// right aiming.
				if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().countHit == 60) {
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().lifeBar.GetComponent<SpriteRenderer> ().color = Color.red;
					coll.gameObject.GetComponentInParent<BossLevel_2Behaviour> ().canRightAim = true;
				}
				// The same four-hit increment follows all the checks.
				coll.gameObject.GetComponent<BossLevel_2Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_2Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_2Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_2Behaviour> ().countHit++;
				// Each accepted hit pays 100 points and shows popup index 3.
				scoreCounter.score += 100;
				Instantiate (showHitScore [3], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		} else if (coll.gameObject.tag == "Boss_3") {
			// The third boss takes the smallest damage per hit, spawns particles while the count
			// is below 150, and has forward values from 30 to 140 plus weapon switches at 30, 50
			// and 70.
			if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.BOSS_LEVEL_3) {
				SoundManager.PlaySound (SoundState.HIT_BOSS);
				coll.gameObject.GetComponent<BossLevel_3Behaviour> ().AddDamage (0.0264f);
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit < 150) {
					Instantiate (hitParticle [1], transform.position, transform.rotation);
				}

				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 30) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 40) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 45) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 50) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 55) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 70) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 80) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 85) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 90) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 95) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 100) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 105) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 115) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 125) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 130) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
				} else if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 140) {
					SoundManager.PlaySound (SoundState.BOSS_FORWARD);
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canForward = true;
				} 

				// Both crack values, 90 and 120, are also forward values, so each of those hits
				// plays two sounds.
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 90) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				} 
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 120) {
					SoundManager.PlaySound (SoundState.BOSS_CRACK);
				} 
                
				// At 30, 50 and 70 the boss gets a paired switch flag and weapon flag. All three
				// values are also forward values, so the switch lands on the same hit as a forward
				// move.
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 30) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().switchWeapon_1 = true;	
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canUseSpinWeapon = true;	
				}
				// From 61 upward, every hit reassigns spinSpeed to 300.
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit > 60) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().spinSpeed = 300f;
				} 
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 50) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().switchWeapon_2 = true;	
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canUseBigRightWeapon = true;	
				} 
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 70) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().switchWeapon_3 = true;	
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().canUseBigUp = true;	
				} 

				// 149 pays 1500 extra, so with the 200 added below that contact scores 1700.
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 149) {
					SoundManager.PlaySound (SoundState.BOSS_EXPLOSION);
					scoreCounter.score += 1500;
				}

				// The life bar turns red at 140, the same hit as the last forward move in the
				// chain above.
				if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().countHit == 140) {
					coll.gameObject.GetComponentInParent<BossLevel_3Behaviour> ().lifeBar.GetComponent<SpriteRenderer> ().color = Color.red;
				}
				// The four-hit increment again comes after every check on the pre-hit count.
				coll.gameObject.GetComponent<BossLevel_3Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_3Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_3Behaviour> ().countHit++;
				coll.gameObject.GetComponent<BossLevel_3Behaviour> ().countHit++;
				// Each accepted hit on this boss pays 200 points and shows popup index 4.
				scoreCounter.score += 200;
				Instantiate (showHitScore [4], transform.position, transform.rotation);
				Destroy (gameObject);
			}
		}
	}
}
