/*
 * Moves a special bullet along its local x axis and applies its hits. Ordinary enemies take hits
 * only in PLAY, and each boss only in its own BOSS_LEVEL state. A hit raises the target's
 * countHit, adds to scoreCounter.score and spawns a floating score from showHitScore. For bosses,
 * countHit also drives the fight: before the increment, the current count is compared against
 * fixed values to trigger forward moves, crack and explosion sounds, new weapons, cut scenes and a
 * red life bar. Fields such as speed, scoreCounter, showHitScore and hitParticle are inherited.
 */
using UnityEngine;

public class SpecialBullet_3Behaviour : BulletBehaviourBase
{

    private void Start()
    {
        base.Start();
    }

    private void Update()
    {
        // Speed is scaled by Time.deltaTime, so travel per second does not depend on frame rate;
        // the sign of speed sets the direction.
        transform.Translate(speed * Time.deltaTime, 0, 0);
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        // The four regular enemy tags differ only in hits added, points and score popup: bomb 1
        // hit and 20 points, blue 1 and 40, red 3 and 40, rocket 3 and 50.
        if (coll.gameObject.tag == "EnemyBomb")
        {
            // Outside PLAY, for example while paused or in a boss state, this method does nothing
            // to these enemies.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
            {
                coll.gameObject.GetComponent<EnemyBombBehaviour>().countHit++;
                scoreCounter.score += 20;
                // The showHitScore index is 0 for bombs and blue enemies, 1 for red, 2 for rockets
                // and Boss_1, 3 for Boss_2 and 4 for Boss_3, so the array needs at least five
                // entries.
                Instantiate(showHitScore[0], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyBlu")
        {
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
            {
                coll.gameObject.GetComponent<EnemyBluBehaviour>().countHit++;
                scoreCounter.score += 40;
                Instantiate(showHitScore[0], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyRed")
        {
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
            {
                coll.gameObject.GetComponent<EnemyRedBehaviour>().countHit += 3;
                scoreCounter.score += 40;
                Instantiate(showHitScore[1], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyRocket")
        {
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY)
            {
                coll.gameObject.GetComponent<EnemyRocketBehaviour>().countHit += 3;
                scoreCounter.score += 50;
                Instantiate(showHitScore[2], transform.position, transform.rotation);
            }
        }

        else if (coll.gameObject.tag == "Boss_1")
        {
            // Every threshold below is tested against countHit before this hit's increment at the
            // end of the block, so a check for value n fires on hit n+1.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // The hit sound plays on every boss hit made in this state, even after the
                // explosion count.
                SoundManager.PlaySound(SoundState.HIT_BOSS);
                coll.gameObject.GetComponent<BossLevel_1Behaviour>().AddDamage(0.0099f);

                // Hit particles spawn for counts 0 to 100, the same range that ends with the
                // explosion at 100.
                if (coll.gameObject.GetComponent<BossLevel_1Behaviour>().countHit < 101)
                {
                    Instantiate(hitParticle[0], transform.position, transform.rotation);
                }

                // These counts set canForward and play the forward sound; the flag is only ever
                // set to true here. GetComponentInParent checks the collided object itself before
                // its parents, so it reads the same component that GetComponent changes when the
                // component sits on that object.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 30 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 40 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 45 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 50 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 55 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 70 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 80 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 85 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 95)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canForward = true;
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                // Crack sounds at 50 and 90 coincide with forward triggers, so both sounds play on
                // those hits.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 50 ||
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                {
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);
                }

                // The 101st hit, at count 100, plays the explosion and adds a 500 point bonus on
                // top of the usual 50.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 100)
                {
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 500;
                }

                // At 60 canSpinWeapon is set; it is never cleared here.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 60)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canSpinWeapon = true;
                }

                // At 90 a cut scene is flagged, and the next check repeats the same condition to
                // color the life bar red and set canAim.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().isCutScene = true;
                }

                // Worked example: at count 90, the 91st hit, canForward, the crack sound,
                // isCutScene, the red life bar and canAim all trigger together; then countHit
                // becomes 91 and the score rises by 50.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canAim = true;
                }

                // This is not a single-count check: every hit from count 95 onward sets spinSpeed
                // to 200 again.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit > 94)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().spinSpeed = 200;
                }

                // The increment comes after all checks; moving it earlier would shift every
                // threshold by one.
                coll.gameObject.GetComponent<BossLevel_1Behaviour>().countHit++;
                scoreCounter.score += 50;
                Instantiate(showHitScore[2], transform.position, transform.rotation);
            }
        }

        else if (coll.gameObject.tag == "Boss_2")
        {
            // Boss 2 follows the same pattern with its own thresholds, 100 points per hit and a
            // 1000 point bonus.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
            {
                SoundManager.PlaySound(SoundState.HIT_BOSS);
                coll.gameObject.GetComponent<BossLevel_2Behaviour>().AddDamage(0.0076f);

                // Particles spawn through count 129, the count that plays the explosion.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit < 130)
                {
                    Instantiate(hitParticle[0], transform.position, transform.rotation);
                }

                // Boss 2 adds forward triggers at 100, 105, 115 and 125 to Boss 1's list.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 30 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 40 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 45 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 50 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 55 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 70 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 80 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 85 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 90 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 95 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 100 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 105 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 115 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 125)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canForward = true;
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 80 ||
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 120)
                {
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);
                }

                // At count 50 a cut scene starts and canUseExtraWeapons is set on the same hit.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 50)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().isCutScene = true;
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canUseExtraWeapons = true;
                }

                // The explosion at 129 comes on the 130th hit.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 129)
                {
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 1000;
                }

                // At 70 canRightAim is set, on a hit that is also a forward trigger.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 70)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canRightAim = true;
                }

                // The life bar turns red at count 119, one before the second crack sound at 120.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 119)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;
                }

                coll.gameObject.GetComponent<BossLevel_2Behaviour>().countHit++;
                scoreCounter.score += 100;
                Instantiate(showHitScore[3], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "Boss_3")
        {
            // Boss 3 has the most forward triggers, 200 points per hit and a 1500 point bonus at
            // count 149.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
            {
                SoundManager.PlaySound(SoundState.HIT_BOSS);
                coll.gameObject.GetComponent<BossLevel_3Behaviour>().AddDamage(0.0066f);

                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit < 150)
                {
                    Instantiate(hitParticle[0], transform.position, transform.rotation);
                }

                // This forward list extends Boss 2's with 130 and 140.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 30 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 40 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 45 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 50 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 55 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 70 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 80 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 85 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 90 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 95 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 100 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 105 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 115 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 125 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 130 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 140) 
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canForward = true;
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 90 ||
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 120)
                {
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);
                }

                // Counts 30, 50 and 70 each set a switchWeapon flag and its matching weapon flag.
                // All three are also forward triggers, so the boss moves forward on the same hit.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 30)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_1 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseSpinWeapon = true;
                }

                // Every hit above count 60 reassigns spinSpeed to 300.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit > 60)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().spinSpeed = 300;
                }

                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 50)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_2 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseBigRightWeapon = true;
                }

                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 70)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_3 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseBigUp = true;
                }

                // The 150th hit, at count 149, plays the explosion and adds the bonus; later hits
                // still score 200 each as long as the state is BOSS_LEVEL_3.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 149)
                {
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 1500;
                }

                // At 140 the life bar turns red while a forward trigger also fires.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 140)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;
                }
                coll.gameObject.GetComponent<BossLevel_3Behaviour>().countHit++;
                scoreCounter.score += 200;
                Instantiate(showHitScore[4], transform.position, transform.rotation);
            }

        }
    }
}
