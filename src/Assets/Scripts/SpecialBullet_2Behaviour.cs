/*
 * Handles a special bullet's trigger contact with another object. The other object's tag picks one
 * target type; the bullet then raises that target's countHit, adds points to scoreCounter.score
 * and spawns a score popup from showHitScore at the bullet's position. Ordinary enemies are
 * counted only during PLAY or BOSS_LEVEL_1, and each boss only during its own boss state. For
 * bosses, every milestone test reads countHit before it is incremented at the end of the branch,
 * so a test for N fires on hit N+1. A milestone can raise boss flags, play sounds, recolour the
 * life bar or award a death bonus.
 */
using UnityEngine;

public class SpecialBullet_2Behaviour : BulletBehaviourBase
{
    /// <summary>
    /// Start only forwards to the base class's Start, so whatever setup it does still runs for this
    /// bullet.
    /// </summary>
    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Tags are compared as plain strings in an else-if chain, so only the first matching tag is
    /// handled. An object with none of these tags is ignored. Nothing here destroys or disables the
    /// bullet after a hit.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D coll)
    {

        // If we collide with an enemy.
        if (coll.gameObject.tag == "EnemyBomb")
        {
            // A bomb hit counts only in PLAY or BOSS_LEVEL_1; in any other state, including the
            // later boss states, the hit changes nothing. Each counted hit adds 1 to countHit and
            // 20 points, with popup index 0.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // Add to hit count
                coll.gameObject.GetComponent<EnemyBombBehaviour>().countHit += 1;
                // Add score.
                scoreCounter.score += 20;
                // Instantiate a hit score +20pts
                Instantiate(showHitScore[0], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyBlu")
        {
            // Blue enemies are treated exactly like bombs: 1 hit, 20 points and popup index 0,
            // under the same two game states.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // Add to hit count.
                coll.gameObject.GetComponent<EnemyBluBehaviour>().countHit += 1;
                // Add score.
                scoreCounter.score += 20;
                // Instantiate a hit score +20pts
                Instantiate(showHitScore[0], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyRed")
        {
            // Red enemies take 2 from countHit per bullet and give 40 points with popup index 1,
            // so one special bullet counts as two ordinary hits.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // Add to hit count.
                coll.gameObject.GetComponent<EnemyRedBehaviour>().countHit += 2;
                // Add score.
                scoreCounter.score += 40;
                // Instantiate a hit score +40pts
                Instantiate(showHitScore[1], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "EnemyRocket")
        {
            // Rockets also take 2 hits per bullet but give 50 points. They use popup index 2, the
            // same popup the first boss uses for each hit.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // Add to hit count.
                coll.gameObject.GetComponent<EnemyRocketBehaviour>().countHit += 2;
                // Add score.
                scoreCounter.score += 50;
                // Instantiate a hit score +50pts
                Instantiate(showHitScore[2], transform.position, transform.rotation);
            }
        }
        else if (coll.gameObject.tag == "Boss_1")
        {
            // Boss 1 reacts only in BOSS_LEVEL_1. Each hit plays HIT_BOSS, calls AddDamage with
            // 0.0085 and adds 50 points. While countHit is below 101, it also spawns
            // hitParticle[0], which covers the first 101 hits. Whenever countHit is above 94 on
            // entry, every further hit sets spinSpeed to 200 again. Example: countHit 59 becomes
            // 60 after this hit, and the next hit sees 60 and sets canSpinWeapon.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1)
            {
                // Sound
                SoundManager.PlaySound(SoundState.HIT_BOSS);

                // Add Damage
                coll.gameObject.GetComponent<BossLevel_1Behaviour>().AddDamage(0.0085f);

                // Explosion
                if (coll.gameObject.GetComponent<BossLevel_1Behaviour>().countHit < 101)
                    Instantiate(hitParticle[0], transform.position, transform.rotation);

                // Avancement du boss.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 30 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 40
                    || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 45 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 50
                    || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 55 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 70
                    || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 80 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 85
                    || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 95)
                {
                    // This fires on the hit after countHit reaches any listed value, so the first
                    // forward step comes on the 31st hit. Only true is written here, and nothing
                    // in this method clears canForward.
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canForward = true;
                    // At 50 and 90 the BOSS_CRACK check below also matches. That hit then plays
                    // the forward and crack sounds together, and at 90 it also starts the
                    // cutscene, turns the life bar red and sets canAim.
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                // Crack boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 50 || coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);

                // Death boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 100)
                {
                    // The death step matches countHit 100, the 101st hit. The 500 bonus is added
                    // on top of that hit's normal 50, so the player gets 550 points and two popups
                    // (index 5, then index 2).
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 500;
                    // Instantiate a hit score +500pts
                    Instantiate(showHitScore[5], transform.position, transform.rotation);
                }

                // Boss weapon.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 60)
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canSpinWeapon = true;

                // Cutscene if death close.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().isCutScene = true;

                // Boss lifeBar crack.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit == 90)
                {
                    // Change lifeBar color.
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;

                    // Boss can aim close to the end.
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().canAim = true;
                }

                // Boss shield aim.
                if (coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().countHit > 94)
                    coll.gameObject.GetComponentInParent<BossLevel_1Behaviour>().spinSpeed = 200;

                // Add to hit count.
                coll.gameObject.GetComponent<BossLevel_1Behaviour>().countHit += 1;
                // Add score.
                scoreCounter.score += 50;
                // Instantiate a hit score +50pts
                Instantiate(showHitScore[2], transform.position, transform.rotation);
            }
        }
        // Boss level 2
        else if (coll.gameObject.tag == "Boss_2")
        {
            // Boss 2 reacts only in BOSS_LEVEL_2. Each hit calls AddDamage with 0.00769, adds 100
            // points and spawns popup index 3. hitParticle[0] appears while countHit is below 130.
            // Its forward list reaches 125, and crack sounds play at 80 and 120.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2)
            {
                // Sound
                SoundManager.PlaySound(SoundState.HIT_BOSS);

                // Add Damage
                coll.gameObject.GetComponent<BossLevel_2Behaviour>().AddDamage(0.00769f);

                // Explosion
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit < 130)
                    Instantiate(hitParticle[0], transform.position, transform.rotation);

                // Avancement du boss.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 30 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 40
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 45 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 50
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 55 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 70
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 80 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 85
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 90 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 95
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 100 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 105
                    || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 115 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 125)
                {
                    // Same one-way flag as boss 1, over a longer list of milestones: 14 values
                    // from 30 to 125.
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canForward = true;
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                // Crack boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 80 || coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 120)
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);

                // Boss weapon.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 50)
                {
                    // At countHit 50 the cutscene and the extra weapons are switched on together.
                    // Because 50 is also a forward milestone, the 51st hit raises three flags and
                    // plays BOSS_FORWARD.
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().isCutScene = true;
                    // canRightAim follows later, at countHit 70, which is another forward
                    // milestone. The life bar turns red at 119, one hit before the 120 crack
                    // sound.
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canUseExtraWeapons = true;
                }

                // Death boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 129)
                {
                    // Death for boss 2 matches countHit 129, the 130th hit, which is the last one
                    // that still shows hitParticle. That hit is worth 1000 + 100 = 1100 points and
                    // shows popup indexes 6 and 3.
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 1000;
                    // Instantiate a hit score +1000pts
                    Instantiate(showHitScore[6], transform.position, transform.rotation);
                }

                // Boss weapon.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 70)
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().canRightAim = true;

                // Boss lifeBar crack.
                if (coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().countHit == 119)
                    coll.gameObject.GetComponentInParent<BossLevel_2Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;

                // Add to hit count.
                coll.gameObject.GetComponent<BossLevel_2Behaviour>().countHit += 1;
                // Add score.
                scoreCounter.score += 100;
                // Instantiate a hit score +100pts
                Instantiate(showHitScore[3], transform.position, transform.rotation);
            }
        }
        //Boss level 3
        else if (coll.gameObject.tag == "Boss_3")
        {
            // Boss 3 reacts only in BOSS_LEVEL_3. Each hit calls AddDamage with 0.0066, adds 200
            // points and spawns popup index 4. While countHit is below 150 it spawns
            // hitParticle[1], not the [0] used by the other bosses.
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
            {
                // Sound
                SoundManager.PlaySound(SoundState.HIT_BOSS);

                // Add Damage
                coll.gameObject.GetComponent<BossLevel_3Behaviour>().AddDamage(0.0066f);

                // Explosion
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit < 150)
                    Instantiate(hitParticle[1], transform.position, transform.rotation);

                // Avancement du boss.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 30 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 40
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 45 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 50
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 55 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 70
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 80 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 85
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 90 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 95
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 100 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 105
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 115 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 125
                    || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 130 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 140)
                {
                    // This list has 16 values, from 30 to 140, so boss 3 steps forward more often
                    // than the others near the end.
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canForward = true;
                    SoundManager.PlaySound(SoundState.BOSS_FORWARD);
                }

                // Crack boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 90 || coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 120)
                    SoundManager.PlaySound(SoundState.BOSS_CRACK);

                // Boss weapon.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 30)
                {
                    // The first weapon switch shares countHit 30 with the first forward milestone.
                    // The 31st hit therefore unlocks the spin weapon and moves the boss in the
                    // same call.
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_1 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseSpinWeapon = true;
                }

                // Unlike the equality tests, this runs on every hit once countHit is above 60 on
                // entry, from the 62nd hit on. It sets spinSpeed back to 300 each time.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit > 60)
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().spinSpeed = 300;

                // Second switch at countHit 50, which is also a forward milestone, so the big
                // right weapon and a forward step arrive together.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 50)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_2 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseBigRightWeapon = true;
                }

                // Third switch at countHit 70, again on a forward milestone. The crack sounds come
                // later, at 90 and 120, and the life bar turns red at 140.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 70)
                {
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().switchWeapon_3 = true;
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().canUseBigUp = true;
                }

                // Death boss step.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 149)
                {
                    // Death for boss 3 matches countHit 149, the 150th hit. The 1500 bonus adds to
                    // that hit's normal 200, giving 1700 points and popups 7 and 4.
                    SoundManager.PlaySound(SoundState.BOSS_EXPLOSION);
                    scoreCounter.score += 1500;
                    // Instantiate a hit score +1500pts
                    Instantiate(showHitScore[7], transform.position, transform.rotation);
                }

                // Boss lifeBar crack.
                if (coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().countHit == 140)
                    coll.gameObject.GetComponentInParent<BossLevel_3Behaviour>().lifeBar.GetComponent<SpriteRenderer>().color = Color.red;

                // Add to hit count.
                coll.gameObject.GetComponent<BossLevel_3Behaviour>().countHit += 1;
                // Add score.
                scoreCounter.score += 200;
                // Instantiate a hit score +200pts
                Instantiate(showHitScore[4], transform.position, transform.rotation);
            }
        }
    }
}
