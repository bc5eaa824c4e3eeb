/*
 * Keeps a single SoundManager alive across scene loads and plays its clips by SoundState through
 * the static PlaySound. Awake keeps the first instance and destroys any later copy, so the static
 * field always points at the object that survived. PlaySound needs that instance to exist and to
 * carry an AudioSource. PlayOneShot lets overlapping effects play without cutting each other off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to reach Awake and never cleared here. PlaySound reads it without
	/// a null check.
	/// </summary>
	public static SoundManager soundManager;
	/// <summary>
	/// Clips assigned in the Inspector. A clip left unassigned is passed to PlayOneShot as null.
	/// </summary>
	public AudioClip buttonClic, playerShot, playerShotMissile, enemyShot, bossShot, bossBigWeapon, bossForward, bossCrack, bossExplosion, enemyExplosion, hitPlayer,
					 hitCampForce, hitBoss, carrotColect, eggColect, missileColect, forceCampColect, combo1, letterColect, lifeCollect,
					 rabbitReviving;

	private void Awake () 
	{
		if (soundManager == null) 
		{
			soundManager = this;
			// Survives scene loads, so a new scene that contains its own SoundManager does not
			// replace this one.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Destroyed immediately rather than at the end of the frame, so the duplicate never
			// runs further as a second manager.
			DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// Uses the legacy audio shortcut, which is the AudioSource on the manager's GameObject.
	/// SoundState values without a case play nothing.
	/// </summary>
	public static void PlaySound(SoundState currentSoundState)
	{
		switch(currentSoundState)
		{
		case SoundState.BUTTON_CLIC:
			soundManager.audio.PlayOneShot(soundManager.buttonClic);
			break;
		case SoundState.PLAYER_SHOT:
			soundManager.audio.PlayOneShot(soundManager.playerShot);
			break;
		case SoundState.PLAYER_SHOT_MISSILE:
			soundManager.audio.PlayOneShot(soundManager.playerShotMissile);
			break;
		case SoundState.ENEMY_SHOT:
			soundManager.audio.PlayOneShot(soundManager.enemyShot);
			break;
		case SoundState.BOSS_SHOT:
			soundManager.audio.PlayOneShot(soundManager.bossShot);
			break;
		case SoundState.BOSS_BIG_WEAPON:
			soundManager.audio.PlayOneShot(soundManager.bossBigWeapon);
			break;
		case SoundState.BOSS_FORWARD:
			// This case and HIT_BOSS pass a 0.5 volume scale, so they play at half the source's
			// volume.
			soundManager.audio.PlayOneShot(soundManager.bossForward, 0.5f);
			break;
		case SoundState.BOSS_CRACK:
			soundManager.audio.PlayOneShot(soundManager.bossCrack);
			break;
		case SoundState.BOSS_EXPLOSION:
			soundManager.audio.PlayOneShot(soundManager.bossExplosion);
			break;
		case SoundState.ENEMY_EXPLOSION:
			soundManager.audio.PlayOneShot(soundManager.enemyExplosion);
			break;
		case SoundState.HIT_BOSS:
			soundManager.audio.PlayOneShot(soundManager.hitBoss, 0.5f);
			break;
		case SoundState.HIT_PLAYER:
			soundManager.audio.PlayOneShot(soundManager.hitPlayer);
			break;
		case SoundState.HIT_CAMP_FORCE:
			soundManager.audio.PlayOneShot(soundManager.hitCampForce);
			break;
		case SoundState.CARROT_COLECT:
			soundManager.audio.PlayOneShot(soundManager.carrotColect);
			break;
		case SoundState.EGG_COLECT:
			soundManager.audio.PlayOneShot(soundManager.eggColect);
			break;
		case SoundState.MISSILE_COLECT:
			soundManager.audio.PlayOneShot(soundManager.missileColect);
			break;
		case SoundState.FORCE_CAMP_COLECT:
			soundManager.audio.PlayOneShot(soundManager.forceCampColect);
			break;
		case SoundState.LETTER_COLLECT:
			soundManager.audio.PlayOneShot(soundManager.letterColect);
			break;
		case SoundState.LIFE_COLLECT:
			soundManager.audio.PlayOneShot(soundManager.lifeCollect);
			break;
		case SoundState.COMBO_1:
			soundManager.audio.PlayOneShot(soundManager.combo1);
			break;
		case SoundState.REVIVING:
			soundManager.audio.PlayOneShot(soundManager.rabbitReviving);
			break;
		}
	}
}
