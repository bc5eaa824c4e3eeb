/*
 * Plays Level_1 through Host as a player would, one scenario per test, and checks the outcome on
 * scene objects, saved PlayerPrefs and the captured console output. Each test begins with
 * Play.Start, which clears saved data, marks the tutorials seen unless asked otherwise and seeds
 * Random with 7, so waves and positions repeat from run to run. Objects are put in with Play.Spawn
 * from the level's own wave prefabs. Time is then advanced with Hold, Drag, Tap or Frames before
 * asserting. A destroyed Unity object still holds its C# reference, so checks use Unity's
 * overloaded == null; Assert.Null would not see it as gone.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void MoveThePlayer()
	{
		Host game = Play.Start("Level_1");
		Transform player = Play.Player.transform;
		float x = player.position.x;
		// Half a second with the right arrow down must carry the player more than 2 units.
		game.Hold(0.5f, "RightArrow");
		Assert.True(player.position.x > x + 2f);

		// Half a second with no keys down separates the keyboard run from the pad drag.
		game.Hold(0.5f);
		x = player.position.x;
		// A drag from (-7, -3.3) to (-5.8, -3.3) over 0.5 s starts on the movement pad and must
		// move the player right, as the arrow did.
		game.Drag(-7f, -3.3f, -5.8f, -3.3f, 0.5f);
		Assert.True(player.position.x > x + 2f);

		game.Hold(4f, "RightArrow", "UpArrow");
		// Four seconds up and right must end exactly at (7, 3.5, 0), so movement stops at those
		// coordinates.
		Assert.Equal(new Vector3(7f, 3.5f, 0f), player.position);
	}

	[Fact]
	public void TouchesOffThePadsNeitherMoveNorShoot()
	{
		Host game = Play.Start("Level_1");
		Vector3 start = Play.Player.transform.position;
		// Both drags start beside the pads, at x -3 and x 2. Neither counts, so the position is
		// unchanged and no playerShot sound is printed.
		game.Drag(-3f, -3.3f, -6.5f, -3.3f, 0.5f);
		game.Drag(2f, -3.6f, 5.5f, -3.6f, 0.5f);
		Assert.Equal(start, Play.Player.transform.position);
		Assert.DoesNotContain("Sound: playerShot", Play.Output);
	}

	[Fact]
	public void Shoot()
	{
		Host game = Play.Start("Level_1");
		GameObject enemy = Play.Spawn("EnemyBlu", 2f, 0f);
		// Find returns whichever player bullet Unity gives first.
		game.Hold(0.6f, "X");
		Transform bullet = Play.Find<PlayerSimpleBulletBehaviour>().transform;
		float x = bullet.position.x;
		game.Frames(1);
		// One frame must move the bullet 10/60 ≈ 0.1667 units to the right, compared to four
		// decimal places.
		Assert.Equal(x + 10f / 60f, bullet.position.x, 4);

		game.Hold(1.3f, "X");
		// Holding X for 0.6 s plus 1.3 s prints four shot sounds in all. The blue enemy at (2, 0)
		// is destroyed, and its kill sets the score to 20.
		Assert.Equal(4, Regex.Matches(Play.Output, "Sound: playerShot").Count);
		Assert.True(enemy == null);
		Assert.Equal(20, Play.Score.score);
	}

	[Fact]
	public void ThePadShootsAndTheTougherEnemiesTakeMoreHits()
	{
		Host game = Play.Start("Level_1");
		EnemyRedBehaviour red = Play.Spawn("EnemyRed", 3f, 0f).GetComponent<EnemyRedBehaviour>();
		// Speed 0 keeps the red enemy at (3, 0), in the bullets' line.
		red.speed = 0f;
		// A drag that starts and ends at (7.2, -3.6) is a half-second press on the shoot pad, and
		// one hit must leave the red enemy alive.
		game.Drag(7.2f, -3.6f, 7.2f, -3.6f, 0.5f);
		game.Frames(60);
		Assert.Equal(1, red.countHit);
		Assert.True(red != null);
		// A second, shorter press finishes it, so red takes more than one hit; its kill brings the
		// score to 80.
		game.Drag(7.2f, -3.6f, 7.2f, -3.6f, 0.2f);
		game.Frames(60);
		Assert.True(red == null);
		Assert.Equal(1, Play.Score.countRed);
		Assert.Equal(80, Play.Score.score);
	}

	[Fact]
	public void Missiles()
	{
		Host game = Play.Start("Level_1");
		// The Missile pickup on the player's spot (-4.6, 0) is taken within two frames. It gives 8
		// missiles and opens the missile pad's touch zone to 4.18 by 1.66.
		Play.Spawn("Missile", -4.6f, 0f);
		game.Frames(2);
		Assert.Equal(8, Play.Player.countMissil);
		Assert.Equal(new Vector2(4.18f, 1.66f), Play.Player.missileButton.TouchZoneSize);

		EnemyRedBehaviour red = Play.Spawn("EnemyRed", 4f, 3f).GetComponent<EnemyRedBehaviour>();
		// 45 frames let the red enemy at (4, 3) enter play before Z fires. The missile must lock
		// on to it, use one of the 8 and destroy it within 1.5 s.
		game.Frames(45);
		game.Hold(0.1f, "Z");
		MissileBulletBehaviour missile = Play.Find<MissileBulletBehaviour>();
		Assert.Same(red, missile.target);
		Assert.Equal(7, Play.Player.countMissil);
		game.Hold(1.5f);
		Assert.True(red == null);
		Assert.Equal(1, Play.Score.countRed);
	}

	[Fact]
	public void MissilesRunOutAndTheirPadCloses()
	{
		Host game = Play.Start("Level_1");
		Play.Spawn("Missile", -4.6f, 0f);
		game.Frames(45);
		// Nine presses on the missile pad at (7.2, -1.4), 40 frames apart, fire only the 8
		// missiles picked up. The ninth finds none, and by then the pad's touch zone has shrunk to
		// zero.
		for (int i = 0; i < 9; i++)
		{
			game.Drag(7.2f, -1.4f, 7.2f, -1.4f, 0.1f);
			game.Frames(40);
		}
		Assert.Equal(8, Regex.Matches(Play.Output, "Sound: playerShotMissile").Count);
		Assert.Equal(0, Play.Player.countMissil);
		Assert.Equal(Vector2.zero, Play.Player.missileButton.TouchZoneSize);
	}

	[Fact]
	public void SpecialShots()
	{
		Host game = Play.Start("Level_1");
		PlayerBehaviour player = Play.Player;
		// From a bar of 39, the Eggs pickup unlocks the first special shot. Firing it empties the
		// bar, prints combo1 once and leaves a combo_flash turned 270 degrees about z.
		Play.Score.countChocolateEggsSpecialBar = 39;
		Play.Spawn("Eggs", -4.6f, 0f);
		game.Hold(1.5f);
		Assert.True(player.canUseSpecialBullet_1);
		game.Hold(0.8f, "X");
		Assert.Equal(1, Play.Count<SpecialBullet_1Behaviour>());
		Assert.Single(Regex.Matches(Play.Output, "Sound: combo1"));
		Assert.Equal(270f, GameObject.Find("combo_flash(Clone)").transform.rotation.eulerAngles.z, 3);
		Assert.Equal(0, Play.Score.countChocolateEggsSpecialBar);

		// From 69 the same pickup unlocks the third special shot instead. The Animator holds
		// CanSpecialShot while it fires, and 60 frames later both the flag and the bar are
		// cleared.
		Play.Score.countChocolateEggsSpecialBar = 69;
		Play.Spawn("Eggs", -4.6f, 0f);
		game.Hold(1.5f);
		Assert.True(player.canUseSpecialBullet_3);
		game.Hold(0.8f, "X");
		Assert.True(player.GetComponent<Animator>().GetBool("CanSpecialShot"));
		Assert.Equal(1, Play.Count<SpecialBullet_3Behaviour>());
		game.Frames(60);
		Assert.False(player.canUseSpecialBullet_3);
		Assert.False(player.GetComponent<Animator>().GetBool("CanSpecialShot"));
		Assert.Equal(0, Play.Score.countChocolateEggsSpecialBar);
	}

	[Fact]
	public void EnemyWaves()
	{
		Host game = Play.Start("Level_1");
		// With Random seeded, the first blue enemy of the waves stands at x 9 to 10 after 1.2 s.
		game.Hold(1.2f);
		EnemyBluBehaviour first = Play.Find<EnemyBluBehaviour>();
		Assert.InRange(first.transform.position.x, 9f, 10f);
		EnemyBombBehaviour bomb = Play.Spawn("EnemyBomb", 2f, 3f).GetComponent<EnemyBombBehaviour>();
		// With smooth at 0.3 the bomb closes on the player, checked by its distance shrinking over
		// 3.3 s; enemies have also shot in that time.
		bomb.smooth = 0.3f;
		Vector3 bombStart = bomb.transform.position;

		game.Hold(3.3f);
		Assert.Contains("Sound: enemyShot", Play.Output);
		Assert.True(Play.Count<EnemySimpleBulletBehaviour>() > 0);
		Assert.True(Vector3.Distance(bomb.transform.position, Play.Player.transform.position) < Vector3.Distance(bombStart, Play.Player.transform.position));

		// 0.6 s of fire does not destroy the bomb, but 1 s in all does, and shooting it down
		// leaves countBombs at 0.
		game.Hold(0.6f, "X");
		Assert.True(bomb != null);
		game.Hold(0.4f, "X");
		Assert.True(bomb == null);
		Assert.Equal(0, Play.Score.countBombs);

		// Further fire kills the first blue enemy, counted in countBlue and the kill total.
		game.Hold(1.5f, "X");
		Assert.True(first == null);
		Assert.Equal(1, Play.Score.countBlue);
		Assert.True(Play.Score.countKilledEnemies >= 1);

		bomb = Play.Spawn("EnemyBomb", 6f, -4f).GetComponent<EnemyBombBehaviour>();
		// With smooth at 0, the health bar foreground still has x scale 6 after 1.1 s. After 3.1 s
		// more the bomb is gone, uncounted, and Engine has logged no exceptions.
		bomb.smooth = 0f;
		Transform bar = bomb.GetComponentInChildren<HealthBar>().foreground.transform;
		game.Hold(1.1f);
		Assert.Equal(6f, bar.localScale.x);
		game.Hold(3.1f);
		Assert.True(bomb == null);
		Assert.Equal(0, Play.Score.countBombs);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnemiesOnAPathFollowItsWayPoints()
	{
		Host game = Play.Start("Level_1");
		SpawnEnemiesController spawner = Play.Find<SpawnEnemiesController>();
		// enemy[6] is the wave prefab with a FollowWayPoint, put in at (8, 2).
		FollowWayPoint path = ((GameObject)Object.Instantiate(spawner.enemy[6], new Vector3(8f, 2f, 0f), Quaternion.identity)).GetComponent<FollowWayPoint>();
		game.Frames(30);
		// While on its path, the blue enemy's own speed is 0 and the path lifts it. After 3 s both
		// follow flags are off, and speed -2 has moved it left past x 1.5.
		Assert.Equal(0f, path.GetComponent<EnemyBluBehaviour>().speed);
		Assert.True(path.transform.position.y > 2f);
		game.Hold(3f);
		Assert.False(path.followUp || path.followDown);
		Assert.Equal(-2f, path.GetComponent<EnemyBluBehaviour>().speed);
		Assert.True(path.transform.position.x < 1.5f);
	}

	[Fact]
	public void GettingHit()
	{
		Host game = Play.Start("Level_1");
		PlayerBehaviour player = Play.Player;
		// One blue enemy touching the player costs a life (CountLife 2), records a hit and cuts
		// the score from 100 to 90.
		Play.Score.score = 100;
		Play.Spawn("EnemyBlu", -4f, 0f);
		game.Frames(2);
		Assert.Equal(2, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountHit"));
		Assert.Equal(90, Play.Score.score);
		Assert.True(player.hitAnimations[0].activeSelf);

		// While the force field is up, three touching enemies cost no life. The third ends the
		// field, and 20 frames later its object is hidden.
		Play.Spawn("ForceCamp", -4.6f, 0f);
		game.Frames(2);
		Assert.True(player.forceCamp.activeSelf);
		for (int hit = 1; hit <= 3; hit++)
		{
			Play.Spawn("EnemyBlu", -3.6f, 0f);
			game.Frames(2);
			Assert.Equal(2, PlayerPrefs.GetInt("CountLife"));
		}
		Assert.False(player.usingForceCamp);
		game.Frames(20);
		Assert.False(player.forceCamp.activeSelf);
		// A hit at score 5 leaves 0, not below, and a red enemy's hit takes 15 to 0.
		Play.Score.score = 5;
		Play.Spawn("EnemyBlu", -4f, 0f);
		game.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(0, Play.Score.score);
		Play.Score.score = 15;
		Play.Spawn("EnemyRed", -4f, 0f);
		game.Frames(2);
		Assert.Equal(0, Play.Score.score);
	}

	[Fact]
	public void EnemyBulletsHitThePlayerOrTheForceField()
	{
		Host game = Play.Start("Level_1");
		GameObject bullet = Play.Spawn("EnemyBlu", 9f, 3f).GetComponent<EnemyBluBehaviour>().bullet[0];
		// The blue enemy's first bullet prefab, placed on the player at (-4, 0), costs a life.
		Object.Instantiate(bullet, new Vector3(-4f, 0f, 0f), Quaternion.identity);
		game.Frames(10);
		Assert.Equal(2, PlayerPrefs.GetInt("CountLife"));

		// With usingForceCamp set directly, the same bullet at (-3.5, 0) hits the field instead:
		// lives stay at 2 and countHitForceCamp becomes 1.
		Play.Player.usingForceCamp = true;
		game.Frames(2);
		Object.Instantiate(bullet, new Vector3(-3.5f, 0f, 0f), Quaternion.identity);
		game.Frames(10);
		Assert.Equal(2, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(1, Play.Player.countHitForceCamp);
	}

	[Fact]
	public void Collectables()
	{
		Host game = Play.Start("Level_1");
		PlayerBehaviour player = Play.Player;
		ScoreCounter score = Play.Score;
		RankingManager ranking = Play.Find<RankingManager>();
		// Lives start at 2, so the Life pickup's raise to 3 shows.
		PlayerPrefs.SetInt("CountLife", 2);
		float speed = player.movementSpeed;
		// Each pickup is placed on the player in turn with two frames to be collected; the Eggs
		// pickup gets 1.5 s.
		foreach (string name in new[] { "Carrot", "ForceCamp", "Life", "Missile", "LetterF", "LetterI", "LetterR", "LetterE" })
		{
			Play.Spawn(name, -4.6f, 0f);
			game.Frames(2);
		}
		Play.Spawn("Eggs", -4.6f, 0f);
		game.Hold(1.5f);

		Assert.Equal(speed + 2f, player.movementSpeed);
		Assert.True(player.usingForceCamp);
		Assert.Equal(3, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(8, player.countMissil);
		Assert.Equal(5, score.countChocolateEggs);
		Assert.Equal(4, score.countLetters);
		// The four FIRE letters give a bonus of 400.
		Assert.Equal(400, score.bonus);
		// Bonus images 1 to 4 and 7 to 10 must be lit; images 0, 5 and 6 are not checked.
		foreach (int lit in new[] { 1, 2, 3, 4, 7, 8, 9, 10 })
		{
			Assert.True(ranking.bonusImgs[lit].activeSelf);
		}
		// The score must total 50 + 100 + 100 + 100 + 5 × 20 = 450.
		Assert.Equal(50 + 100 + 100 + 100 + 5 * 20, score.score);
	}

	[Fact]
	public void PauseMenu()
	{
		Host game = Play.Start("Level_1");
		HudController hud = Play.Find<HudController>();
		// The Start key pauses and sets CanPause, and a second Start one frame later resumes.
		game.Hold(0.1f, "Start");
		Assert.Equal(GameState.PAUSE, Play.State);
		Assert.True(hud.pauseAnimator.GetBool("CanPause"));
		game.Frames(1);
		game.Hold(0.1f, "Start");
		Assert.Equal(GameState.PLAY, Play.State);
		// Losing focus pauses the game too; a second focus loss leaves it paused, and Start still
		// resumes.
		Engine.Focus(false);
		Assert.Equal(GameState.PAUSE, Play.State);
		Engine.Focus(false);
		game.Frames(1);
		game.Hold(0.1f, "Start");
		Assert.Equal(GameState.PLAY, Play.State);

		// (8.2, 4.4) is the pause button. In the pause menu, (-3, 1.5) and (3, 1.5) set the volume
		// to 0 and hide the pads, saved as HidePads 1 with the pad sprite fully transparent.
		game.Tap(8.2f, 4.4f);
		game.Frames(1);
		Assert.Equal(GameState.PAUSE, Play.State);
		game.Tap(-3f, 1.5f);
		game.Tap(3f, 1.5f);
		game.Frames(1);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("HidePads"));
		Assert.Equal(0f, hud.pads[0].GetComponent<SpriteRenderer>().color.a);

		// (-1, 1.5) reloads Level_1 in play with a new HudController; on a later pause, (1, 1.5)
		// returns to Start_Menu.
		game.Tap(-1f, 1.5f);
		game.Hold(0.5f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(GameState.PLAY, Play.State);
		Assert.NotSame(hud, Play.Find<HudController>());

		game.Tap(8.2f, 4.4f);
		game.Frames(1);
		game.Tap(1f, 1.5f);
		game.Hold(0.5f);
		Assert.Equal("Start_Menu", Application.loadedLevelName);
		Assert.Equal(GameState.START_MENU, Play.State);
	}

	[Fact]
	public void Level1Tutorials()
	{
		// With tutorials unseen, tutorial 0 shows at once and holds the game in TUTORIAL until a
		// tap.
		Host game = Play.Start("Level_1", tutorials: true);
		HudController hud = Play.Find<HudController>();
		game.Frames(1);
		Assert.True(hud.tutorials[0].activeSelf);
		Assert.Equal(GameState.TUTORIAL, Play.State);
		game.Tap(0f, 0f);
		game.Frames(2);
		Assert.Equal(GameState.PLAY, Play.State);

		// A special bar of 45 brings tutorial 1, and 8 missiles bring tutorial 2, each closed by a
		// tap.
		Play.Score.countChocolateEggsSpecialBar = 45;
		game.Frames(2);
		Assert.True(hud.tutorials[1].activeSelf);
		Assert.Equal(GameState.TUTORIAL, Play.State);
		game.Tap(0f, 0f);
		game.Frames(2);
		Assert.Equal(GameState.PLAY, Play.State);

		Play.Player.countMissil = 8;
		game.Frames(2);
		Assert.True(hud.tutorials[2].activeSelf);
		game.Tap(0f, 0f);
		game.Frames(2);
		Assert.Equal(GameState.PLAY, Play.State);

		// Start shows tutorial 3, and the next Start closes it. By then all four ShowTutorial_
		// keys are saved as 1, so 2 s later play still runs.
		game.Hold(0.1f, "Start");
		Assert.True(hud.tutorials[3].activeSelf);
		game.Frames(1);
		game.Hold(0.1f, "Start");
		Assert.Equal(GameState.PLAY, Play.State);
		Assert.Equal("CloseTutorial", hud.tutorials[3].GetComponent<Animator>().lastPlayedState);
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("ShowTutorial_" + i));
		}

		game.Hold(2f);
		Assert.Equal(GameState.PLAY, Play.State);
	}
}
