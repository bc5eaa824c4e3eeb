/*
 * Drives whole game sessions through the Host that Play.Start returns: it advances time with
 * Frames and Hold (optionally holding named keys) and Tap, then checks state through Play,
 * PlayerPrefs, the Play.Output text and the FB and PlayGamesPlatform records. Every test ends by
 * asserting that Engine.Exceptions is empty. The helpers at the bottom carry the shared timing and
 * setup. Until steps 1/60 s at a time under a limit. LoseLastLife takes the last life by
 * collisions. SkipWaves rewrites the spawner's timers so a boss fight comes within seconds. Many
 * steps rely on state set just before, such as a boss's countHit or a PlayerPrefs value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class EndTests
{
	/// <summary>
	/// One step of simulated time; Until holds for this long per iteration, so its limit of seconds
	/// * 60 counts these steps.
	/// </summary>
	const float Frame = 1f / 60f;

	[Fact]
	public void BossFights()
	{
		// Full Level_1 run with no shortcuts: the waves play out while X is held, so the boss
		// arrival time can be checked.
		Host game = Play.Start("Level_1");
		Until(game, () => Play.State == GameState.BOSS_COME_IN, 60f, "X");
		// The boss is expected to arrive between 51.5 and 53 s of play, which fits within Until's
		// 60 s limit.
		Assert.InRange(Time.time, 51.5f, 53f);
		BossLevel_1Behaviour boss = Play.Find<BossLevel_1Behaviour>();
		Assert.NotNull(boss);
		Assert.Equal("BossComeInLevel_1", boss.GetComponent<Animator>().lastPlayedState);
		// The life bar only becomes active one frame after the entry state is reached.
		game.Frames(1);
		Assert.True(boss.lifeBar.activeSelf);

		// No keys are held here, so reaching the fight state depends on the entry sequence alone,
		// within 3.2 s (192 frames).
		Until(game, () => Play.State == GameState.BOSS_LEVEL_1, 3.2f);
		Assert.True(boss.rightWayPoints[1].position == boss.transform.position);

		// Holding X for 3.5 s both hits the boss and lets it move off its first waypoint and fire;
		// countHit must land between 1 and 20.
		game.Hold(3.5f, "X");
		Assert.False(boss.rightWayPoints[1].position == boss.transform.position);
		Assert.True(Play.Count<BossSimpleBulletBehaviour>() > 0);
		Assert.Contains("Sound: bossShot", Play.Output);
		Assert.InRange(boss.countHit, 1, 20);
		Assert.False(boss.crack[0].activeSelf);
		// Jumping countHit to 48 means two more hits reach 50, the count at which crack[0] must
		// show; the next assert pins it to exactly 50.
		boss.countHit = 48;
		Until(game, () => boss.crack[0].activeSelf, 5f, "X");
		Assert.Equal(50, boss.countHit);
		// EggsAt(-3f) matches any egg whose y lies within 0.01 of -3, so -2.995 counts.
		Until(game, () => EggsAt(-3f), 7f, "X");

		// The first weapon switch is expected to come from hits alone, within 30 s of holding X.
		Until(game, () => Play.State == GameState.SWITCH_WEAPON_1, 30f, "X");
		Assert.True(boss.crack[1].activeSelf);
		Assert.True(boss.canAim);
		// After the switch the boss must sit on rightWayPoints[2] with the spin weapon enabled and
		// no cut scene running.
		Until(game, () => Play.State == GameState.BOSS_LEVEL_1, 5f);
		Assert.True(boss.rightWayPoints[2].position == boss.transform.position);
		Assert.True(boss.canUseSpinWeapon);
		Assert.False(boss.isCutScene);

		game.Hold(3f, "X");
		Assert.NotNull(GameObject.Find("BossSpinBullet(Clone)"));
		// The right weapon must have turned away from the identity rotation, which shows that
		// aiming is in effect.
		Assert.NotEqual(Quaternion.identity, GameObject.FindGameObjectWithTag("RightWeapon").transform.rotation);

		Until(game, () => Play.State == GameState.BOSS_DEATH, 15f, "X");
		// Death must come at exactly 101 hits, the same value the level loop below uses for
		// Level_1.
		Assert.Equal(101, boss.countHit);
		// The kill count is saved at BOSS_DEATH so the next check can prove that the boss kill is
		// already counted by then: it must not rise again before GAME_OVER.
		int kills = Play.Score.countKilledEnemies;
		Assert.True(boss.crack[2].activeSelf);
		Assert.True(boss.bossParticles[2].activeSelf);
		Until(game, () => Play.State == GameState.GAME_OVER, 5f);
		Assert.Equal("BossDeadthLevel_1", boss.GetComponent<Animator>().lastPlayedState);
		Assert.Equal(kills, Play.Score.countKilledEnemies);
		Assert.Empty(Engine.Exceptions);

		// Each tuple gives a level, its fight state and the countHit value that ends that boss.
		foreach (var (level, fight, hits) in new[] { ("Level_1", GameState.BOSS_LEVEL_1, 101), ("Level_2", GameState.BOSS_LEVEL_2, 130), ("Level_3", GameState.BOSS_LEVEL_3, 150) })
		{
			game = Play.Start(level);
			// SkipWaves needs the freshly loaded scene's spawner, so it runs straight after Start.
			SkipWaves();
			Until(game, () => Play.State == fight, 5f);
			// Score 30 is a marker: a hit by the boss's bullet must drop it to 0 within 10 frames.
			Play.Score.score = 30;
			// dynamic binds bossBullet at run time on the concrete boss object, so the same line
			// serves all three boss types. The bullet is placed 1 unit to the player's right.
			UnityEngine.Object.Instantiate(((dynamic)Play.Find<BossBehaviourBase>()).bossBullet[0], Play.Player.transform.position + new Vector3(1f, 0f, 0f), Quaternion.identity);
			game.Frames(10);
			Assert.Equal(0, Play.Score.score);
			Play.Score.score = 30;
			// Putting the player on the boss must also reset the score to 0 within 2 frames.
			Play.Player.transform.position = Play.Find<BossBehaviourBase>().transform.position;
			game.Frames(2);
			Assert.Equal(0, Play.Score.score);
			// This time the kills are saved before death, so the boss kill must add exactly one.
			kills = Play.Score.countKilledEnemies;
			Play.Find<BossBehaviourBase>().countHit = hits;
			Until(game, () => Play.State == GameState.GAME_OVER, 5f);
			game.Frames(10);
			Assert.Equal(kills + 1, Play.Score.countKilledEnemies);
		}
	}

	[Fact]
	public void ScoreAndLives()
	{
		Host game = Play.Start("Level_1");
		// The best score is written before the first frame, and that frame's display must show
		// "500".
		PlayerPrefs.SetInt("GetScore", 500);
		game.Frames(1);
		ScoreCounter counter = Play.Score;
		Assert.Equal("0", counter.showScore.text);
		Assert.Equal("500", counter.showBestScore.text);
		Assert.All(counter.life, icon => Assert.True(icon.activeSelf));

		// The eggs are placed at x -4.6. Within 90 frames they must give 5 eggs and a score of
		// 100.
		Play.Spawn("Eggs", -4.6f, 0f);
		game.Frames(90);
		Assert.Equal("5", counter.showChocolateEggs.text);
		Assert.Equal("100", counter.showScore.text);
		Play.Spawn("EnemyBlu", -1f, 0f);
		// Shooting this enemy while holding X must raise the score from 100 to 120.
		game.Hold(0.9f, "X");
		Assert.Equal("120", counter.showScore.text);

		// At x -4.4, near where the eggs were collected, this enemy collides with the player. That
		// costs one life: CountLife drops from 3 to 2 and the first icon hides.
		Play.Spawn("EnemyBlu", -4.4f, 0f);
		game.Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(new[] { false, true, true }, counter.life.Select(icon => icon.activeSelf));

		// The icons follow the stored CountLife: writing 1 directly hides a second icon on the
		// next frame.
		PlayerPrefs.SetInt("CountLife", 1);
		game.Frames(1);
		Assert.Equal(new[] { false, false, true }, counter.life.Select(icon => icon.activeSelf));
		Play.Spawn("EnemyBlu", -4.4f, 0f);
		// A collision on the last life must reach GAME_OVER within 2 frames and hide the icons,
		// the joystick and the game GUI.
		game.Frames(2);
		Assert.Equal(GameState.GAME_OVER, Play.State);
		Assert.All(counter.life, icon => Assert.False(icon.activeSelf));
		Assert.False(counter.joystick.activeSelf);
		Assert.False(counter.GUIGame.activeSelf);
		Assert.Empty(Engine.Exceptions);

		game = Play.Start("Level_2");
		game.Frames(1);
		// Level_2 offers no life pickup at full lives. Dropping CountLife to 1 must bring exactly
		// one within 10 frames.
		Assert.Equal(0, Play.Count<LifeCollectBehaviour>());
		PlayerPrefs.SetInt("CountLife", 1);
		game.Frames(10);
		Assert.Equal(1, Play.Count<LifeCollectBehaviour>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Revive()
	{
		// With online set, losing the last life leads to WAITING, where revive is offered, instead
		// of straight to GAME_OVER.
		Host game = Play.Start("Level_1", online: true);
		game.Hold(2f, "X");
		RankingManager ranking = Play.Find<RankingManager>();
		LoseLastLife(game);
		Assert.Equal(GameState.WAITING, Play.State);
		// lastGameState keeps the state that was active before WAITING, here PLAY.
		Assert.Equal(GameState.PLAY, Play.Score.lastGameState);
		game.Frames(120);
		Assert.True(ranking.reviveObjects.activeSelf);
		// After 2 s the revive panel is up and its countdown reads "9".
		Assert.Equal("9", ranking.showTimeToGameOVer.text);

		// Tapping at (-2, 0) accepts the revive: a finished rewarded ad gives back one life and
		// sets CountAd to 1.
		game.Tap(-2f, 0f);
		game.Frames(1);
		Assert.Contains("Unity Ads playing ad in zone rewardedVideoZone: finished", Play.Output);
		Assert.Equal(GameState.REVIVING, Play.State);
		Assert.Contains("Sound: rabbitReviving", Play.Output);
		Assert.Equal(1, PlayerPrefs.GetInt("CountLife"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountAd"));
		Assert.False(ranking.reviveObjects.activeSelf);
		Assert.True(ranking.reviveParticle.activeSelf);
		Assert.True(Play.Player.GetComponent<SpriteRenderer>().enabled);

		game.Frames(60);
		// One second into reviving, the countdown reads "4" and the player's collider stays off
		// until reviving ends.
		Assert.Equal("4", ranking.showTimeToRevive.text);
		Assert.False(Play.Player.GetComponent<BoxCollider2D>().enabled);
		// Reviving must end within 4.5 s, and only then is the collider turned back on.
		Until(game, () => Play.State != GameState.REVIVING, 4.5f);
		Assert.Equal(GameState.PLAY, Play.State);
		Assert.True(Play.Player.GetComponent<BoxCollider2D>().enabled);
		Assert.False(ranking.reviveParticle.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOverAndRanking()
	{
		Host game = Play.Start("Level_1");
		game.Hold(2f, "X");
		// Collecting eggs before dying gives a score above 0, so the ranking texts below carry a
		// real value.
		Play.Spawn("Eggs", -4.6f, 0f);
		game.Frames(90);
		RankingManager ranking = Play.Find<RankingManager>();
		LoseLastLife(game);
		int score = Play.Score.score;
		Assert.Equal(GameState.GAME_OVER, Play.State);
		Assert.True(score > 0);
		game.Frames(1);
		// The first four ranking texts are the run's score, the egg count, the best score and the
		// bonus. The best score equals the run's score because it is the first saved score.
		Assert.Equal(new[] { score.ToString(), "5", score.ToString(), "+0" }, ranking.ShowTextRanking.Take(4).Select(text => text.text));
		Assert.Equal(score, PlayerPrefs.GetInt("GetScore"));
		Assert.False(ranking.loseObjects.activeSelf);
		// The lose panel appears only after a further 60 frames.
		game.Frames(60);
		Assert.True(ranking.loseObjects.activeSelf);
		Assert.False(ranking.winObjects.activeSelf);
		Assert.False(ranking.gameOverButtons[3].gameObject.activeSelf);
		Assert.True(Play.Banner.IsShown);
		game.Frames(60);
		// Exactly one match after 120 frames means the banner is not announced again on later
		// frames.
		Assert.Single(Regex.Matches(Play.Output, "AdMob banner shown"));
		// Losing focus must not move the game out of GAME_OVER.
		Engine.Focus(false);
		Assert.Equal(GameState.GAME_OVER, Play.State);

		// The tap at (0, -2) restarts Level_1 within 0.4 s. The restart refills CountLife to 3 and
		// destroys the banner.
		game.Tap(0f, -2f);
		game.Hold(0.4f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(GameState.PLAY, Play.State);
		Assert.Equal(3, PlayerPrefs.GetInt("CountLife"));
		Assert.True(Play.Banner.IsDestroyed);

		game.Frames(1);
		ranking = Play.Find<RankingManager>();
		LoseLastLife(game);
		game.Frames(61);
		// A second run that scores 0 leaves the stored best unchanged: slot 2 still shows the old
		// score and slot 0 shows "0".
		Assert.Equal(score, PlayerPrefs.GetInt("GetScore"));
		Assert.Equal(score.ToString(), ranking.ShowTextRanking[2].text);
		Assert.Equal("0", ranking.ShowTextRanking[0].text);

		// The tap at (-3, -2) leads back to Start_Menu.
		game.Tap(-3f, -2f);
		game.Hold(0.4f);
		Assert.Equal("Start_Menu", Application.loadedLevelName);
		Assert.Equal(GameState.START_MENU, Play.State);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShareAndInvite()
	{
		Host game = Play.Start("Level_1");
		game.Hold(4f, "X");
		LoseLastLife(game);
		game.Frames(61);
		// After the 61 frames needed for the lose panel, the tap at (3, -2) shares the best score
		// as one feed post.
		game.Tap(3f, -2f);
		game.Frames(1);
		FeedPost post = Assert.Single(FB.Feeds);
		Assert.Equal("My Scores: " + PlayerPrefs.GetInt("GetScore"), post.LinkCaption);
		Assert.True(PlayerPrefs.GetInt("GetScore") > 0);
		// The post id must appear in the output inside a JSON object.
		Assert.Contains("{\"id\":\"" + post.Id + "\"}", Play.Output);
		Assert.Contains("Adiciona", Play.Output.Split('\n').Select(line => line.Trim()));
		// With dialogs cancelled, a second share adds no post and prints the other result line.
		FB.CancelDialogs = true;
		game.Tap(3f, -2f);
		game.Frames(1);
		Assert.Single(FB.Feeds);
		Assert.Contains("Nao Adiciona", Play.Output);
		Assert.Empty(Engine.Exceptions);

		game = Play.Start("Start_Menu");
		game.Frames(1);
		// On the menu the tap at (0, -4) signs in and sends one invite, without posting to the
		// feed.
		game.Tap(0f, -4f);
		game.Frames(1);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new[] { "Invite your friends and earn scores!" }, FB.Requests);
		Assert.Empty(FB.Feeds);
		FB.CancelDialogs = true;
		game.Tap(0f, -4f);
		game.Frames(1);
		Assert.Single(FB.Requests);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AchievementsAndLeaderboards()
	{
		Host game = Play.Start("Start_Menu");
		// Holding "Start" leaves the menu and begins play. Achievements are only reported on a run
		// entered this way.
		game.Hold(0.5f, "Start");
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		Assert.Equal(GameState.PLAY, Play.State);
		game.Hold(2f, "X");
		// After 2 s only the first-kill achievement has been reported, and later ones come in the
		// order checked below.
		Assert.Equal(new[] { "ACHIEVEMENT_ID_FIRST_KILL" }, games.ReportedAchievements);
		game.Hold(15f, "X");
		Assert.Contains("ACHIEVEMENT_ID_KNOW_THE_ENEMY", games.ReportedAchievements);
		game.Hold(13f, "X");
		Assert.Contains("ACHIEVEMENT_ID_SHIELD_PROTECTOR", games.ReportedAchievements);
		Assert.Contains("ACHIEVEMENT_ID_YOU_LIVE", games.ReportedAchievements);
		// No score reaches a leaderboard before the game ends.
		Assert.Empty(games.ReportedScores);

		LoseLastLife(game);
		// Losing the last life to collisions reports the body-as-weapon achievement.
		Assert.Contains("ACHIEVEMENT_ID_BODY_AS_A_WEAPON", games.ReportedAchievements);
		game.Frames(61);
		ScoreCounter counter = Play.Score;
		// At game over exactly two scores go out, in this order: the score and then the kill
		// count.
		Assert.Equal(new[]
		{
			new KeyValuePair<string, long>("LEADERBOARD_ID_SCORES", counter.score),
			new KeyValuePair<string, long>("LEADERBOARD_ID_KILLED_ENEMIES", counter.countKilledEnemies)
		}, games.ReportedScores);

		// The retry tap at (0, -2) starts a second run whose score ends lower, and that lower
		// score adds no report, so the count stays at 2.
		game.Tap(0f, -2f);
		game.Hold(0.4f);
		game.Hold(4f, "X");
		LoseLastLife(game);
		game.Frames(61);
		Assert.True(Play.Score.score < counter.score);
		Assert.Equal(2, games.ReportedScores.Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MusicAndSounds()
	{
		Host game = Play.Start("Level_1");
		MusicManager music = Play.Find<MusicManager>();
		// gameSounds holds the level music, the boss music and the almost-dead music at indexes 0,
		// 1 and 2.
		AudioSource level = music.gameSounds[0].GetComponent<AudioSource>();
		AudioSource bossMusic = music.gameSounds[1].GetComponent<AudioSource>();
		AudioSource almostDead = music.gameSounds[2].GetComponent<AudioSource>();
		game.Hold(1f, "X");
		Assert.Contains("Sound: playerShot", Play.Output);
		Assert.True(level.enabled);
		Assert.False(bossMusic.enabled);

		SkipWaves();
		// Half a second after the boss comes in, the level music must be fading, with its volume
		// between 0.31 and 0.49.
		Until(game, () => Play.State == GameState.BOSS_COME_IN, 2f);
		game.Frames(30);
		Assert.InRange(level.volume, 0.31f, 0.49f);
		Assert.True(level.enabled);
		Assert.False(bossMusic.enabled);
		// The boss music takes over within 1.5 s, once the level music is off and at volume 0. Its
		// volume then rises over the next 30 frames.
		Until(game, () => bossMusic.enabled, 1.5f);
		Assert.False(level.enabled);
		Assert.Equal(0f, level.volume);
		Assert.Equal(GameState.BOSS_COME_IN, Play.State);
		float rising = bossMusic.volume;
		game.Frames(30);
		Assert.True(bossMusic.volume > rising);

		Until(game, () => Play.State == GameState.BOSS_LEVEL_1, 3f);
		BossLevel_1Behaviour boss = Play.Find<BossLevel_1Behaviour>();
		// From 93 hits, the 94th keeps the boss music. The 95th switches to the almost-dead music
		// one frame later.
		boss.countHit = 93;
		Until(game, () => boss.countHit == 94, 3f, "X");
		Assert.Contains("Sound: hitBoss", Play.Output);
		Assert.True(bossMusic.enabled);
		Assert.False(almostDead.enabled);
		Until(game, () => boss.countHit == 95, 3f, "X");
		game.Frames(1);
		Assert.False(bossMusic.enabled);
		Assert.True(almostDead.enabled);
		rising = almostDead.volume;
		game.Frames(30);
		Assert.True(almostDead.volume > rising);

		LoseLastLife(game);
		game.Frames(1);
		Assert.Equal(GameState.GAME_OVER, Play.State);
		// At game over every music object is deactivated.
		Assert.All(music.gameSounds, sound => Assert.False(sound.activeSelf));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Background()
	{
		Host game = Play.Start("Start_Menu");
		Transform river = GameObject.Find("chocolate_river").transform;
		Transform randomize = GameObject.Find("cloud_background_randomize").transform;
		Transform foreground = GameObject.Find("cloud_foreground").transform;
		Transform background = GameObject.Find("cloud_background").transform;
		Vector3 riverStart = river.position, randomizeStart = randomize.position, foregroundStart = foreground.position, backgroundStart = background.position;
		// After 60 frames, or 1 s, each layer has moved left by its speed: 1.5, 0.6, 2.5 and 0.3
		// units.
		game.Frames(60);
		Near(riverStart.x - 1.5f, river.position.x, 0.05f);
		Near(randomizeStart.x - 0.6f, randomize.position.x, 0.05f);
		Near(foregroundStart.x - 2.5f, foreground.position.x, 0.05f);
		Near(backgroundStart.x - 0.3f, background.position.x, 0.05f);

		// At 7 s in total (420 frames), the foreground has been moved to x between 690 and 700
		// with a y between -3 and 2.
		game.Frames(6 * 60);
		Assert.InRange(foreground.position.x, 690f, 700f);
		Assert.InRange(foreground.position.y, -3f, 2f);
		// At 10 s the river lies between x 15 and 20 with its y unchanged. At 23 s (1380 frames)
		// the randomized cloud lies at x 14 to 15.
		game.Frames(3 * 60);
		Assert.InRange(river.position.x, 15f, 20f);
		Assert.Equal(riverStart.y, river.position.y);
		game.Frames(13 * 60);
		Assert.InRange(randomize.position.x, 14f, 15f);
		Assert.InRange(randomize.position.y, -2f, 2f);
		// At 71 s (4260 frames) the background cloud lies at x 24 to 25 with its y unchanged.
		game.Frames(48 * 60);
		Assert.InRange(background.position.x, 24f, 25f);
		Assert.Equal(backgroundStart.y, background.position.y);

		game = Play.Start("Level_1");
		game.Frames(1);
		ParallaxProperties layers = Play.Find<ParallaxManager>().parallaxProperties;
		Transform far = layers.parallaxBackgroundImages[0], near = layers.parallaxBackgroundImages[1];
		// Moving the camera by 1 in x must shift both layers right, with the far layer shifted
		// more, while its y stays 0 and its z stays 10.
		Camera.main.transform.position += new Vector3(1f, 0f, 0f);
		game.Frames(1);
		Assert.True(far.position.x > near.position.x && near.position.x > 0f);
		Assert.Equal(0f, far.position.y);
		Assert.Equal(10f, far.position.z);
		float farX = far.position.x, nearX = near.position.x;
		// With the camera still, the layers must not drift.
		game.Frames(30);
		Assert.Equal(farX, far.position.x);
		Assert.Equal(nearX, near.position.x);

		PlayerBehaviour player = Play.Player;
		// A shield pickup placed on the player is collected within 2 frames and leaves a sparkle
		// that still has its Animator.
		Play.Spawn("ForceCamp", player.transform.position.x, player.transform.position.y);
		game.Frames(2);
		Assert.True(player.forceCamp.activeSelf);
		GameObject sparkle = GameObject.Find("collect_sparkle(Clone)");
		Assert.NotNull(sparkle.GetComponent<Animator>());
		float angle = player.forceCamp.transform.rotation.eulerAngles.z;
		game.Frames(30);
		// The shield turns by 45 degrees in 30 frames, which is 90 degrees a second.
		Near(angle + 45f, player.forceCamp.transform.rotation.eulerAngles.z, 1f);
		// UnityEngine.Object converts to false once destroyed. After 30 frames the sparkle still
		// exists without its Animator, and 6 frames later it is gone.
		Assert.True(sparkle);
		Assert.Null(sparkle.GetComponent<Animator>());
		game.Frames(6);
		Assert.False(sparkle);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Level3BossSwitchesWeaponsAt30_50_70AndBringsShieldsAndMissiles()
	{
		Host game = Play.Start("Level_3");
		SkipWaves();
		Until(game, () => Play.State == GameState.BOSS_LEVEL_3, 5f);
		BossLevel_3Behaviour boss = Play.Find<BossLevel_3Behaviour>();
		Animator clip = boss.GetComponent<Animator>();

		// Each jump stops two hits short of a switch. From 28, the switch comes at exactly 31
		// hits.
		boss.countHit = 28;
		Until(game, () => Play.State == GameState.SWITCH_WEAPON_1, 5f, "X");
		Assert.Equal(31, boss.countHit);
		Until(game, () => Play.State == GameState.BOSS_LEVEL_3, 5f);
		Assert.Equal("Boss_1SwitchWeapon", clip.lastPlayedState);
		Assert.True(boss.canUseSpinWeapon);
		Assert.False(boss.canUseBigRightWeapon);

		boss.countHit = 48;
		Until(game, () => Play.State == GameState.SWITCH_WEAPON_2, 5f, "X");
		Until(game, () => Play.State == GameState.BOSS_LEVEL_3, 5f);
		Assert.Equal("SwitchBigRightWeapon", clip.lastPlayedState);
		Assert.True(boss.canUseBigRightWeapon);
		// After the second switch, objectsToHide[0] and [1] are hidden and [2] is shown. The third
		// switch shows [1] again.
		Assert.False(boss.objectsToHide[0].activeSelf);
		Assert.True(boss.objectsToHide[2].activeSelf);
		Assert.False(boss.objectsToHide[1].activeSelf);

		boss.countHit = 68;
		Until(game, () => Play.State == GameState.SWITCH_WEAPON_3, 5f, "X");
		Until(game, () => Play.State == GameState.BOSS_LEVEL_3, 5f);
		Assert.Equal("SwitchBigUpWeapon", clip.lastPlayedState);
		Assert.True(boss.canUseBigUp);
		Assert.True(boss.objectsToHide[1].activeSelf);

		// Both big bullets must appear within 5 s, with the big-weapon sound.
		Until(game, () => GameObject.Find("BossBigBullet(Clone)") && GameObject.Find("BossBigUpBullet(Clone)"), 5f);
		Assert.Contains("Sound: bossBigWeapon", Play.Output);
		Assert.Equal(0, Play.Count<ForceCampCollectBehaviour>() + Play.Count<MissileCollectBehaviour>());
		// No pickups are present at first. A shield pickup must come within 20 s, and the missile
		// pickup only afterwards, within 6 s more.
		Until(game, () => Play.Count<ForceCampCollectBehaviour>() == 1, 20f);
		Assert.Equal(0, Play.Count<MissileCollectBehaviour>());
		Until(game, () => Play.Count<MissileCollectBehaviour>() == 1, 6f);
		Assert.Equal(GameState.BOSS_LEVEL_3, Play.State);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ExtraLifeNeverInLevel1AndOnceMoreInLevel3BossFight()
	{
		Host game = Play.Start("Level_1");
		// In Level_1 a single remaining life brings no life pickup.
		PlayerPrefs.SetInt("CountLife", 1);
		game.Frames(10);
		Assert.Equal(0, Play.Count<LifeCollectBehaviour>());

		game = Play.Start("Level_3");
		SkipWaves();
		// In Level_3 one life brings a pickup within 10 frames, and the boss fight brings a
		// second.
		PlayerPrefs.SetInt("CountLife", 1);
		game.Frames(10);
		Assert.Equal(1, Play.Count<LifeCollectBehaviour>());
		Until(game, () => Play.State == GameState.BOSS_LEVEL_3, 5f);
		game.Frames(10);
		Assert.Equal(2, Play.Count<LifeCollectBehaviour>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithoutARevivedPlayerTheGameIsOver()
	{
		// Each entry declines revive another way: tap "no" at (2, 0), let 10 s pass while still
		// WAITING plus 70 frames, or flag the ad as skipped or failed.
		var answers = new Dictionary<string, Action<Host, AdManager>>
		{
			{ "no", (game, ads) => game.Tap(2f, 0f) },
			{ "time out", (game, ads) => { game.Frames(10 * 60); Assert.Equal(GameState.WAITING, Play.State); game.Frames(70); } },
			{ "skipped", (game, ads) => ads.adSkipped = true },
			{ "failed", (game, ads) => ads.adFailed = true }
		};
		foreach (var answer in answers)
		{
			Host game = Play.Start("Level_1", online: true);
			game.Frames(2);
			RankingManager ranking = Play.Find<RankingManager>();
			LoseLastLife(game);
			Assert.Equal(GameState.WAITING, Play.State);
			answer.Value(game, ranking.adManager);
			// One frame after any answer, the game must be over with the revive panel hidden and
			// no life given back.
			game.Frames(1);
			Assert.True(Play.State == GameState.GAME_OVER, answer.Key);
			Assert.False(ranking.reviveObjects.activeSelf, answer.Key);
			Assert.Equal(0, PlayerPrefs.GetInt("CountLife"));
		}

		Host used = Play.Start("Level_1", online: true);
		// With CountAd already at 1, losing goes straight to GAME_OVER and no ad is played.
		PlayerPrefs.SetInt("CountAd", 1);
		used.Frames(2);
		LoseLastLife(used);
		Assert.Equal(GameState.GAME_OVER, Play.State);
		Assert.DoesNotContain("Unity Ads playing", Play.Output);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WinningShowsTheWinPanelAndLeadsToTheNextLevel()
	{
		Host game = Play.Start("Level_1");
		SkipWaves();
		Until(game, () => Play.State == GameState.BOSS_LEVEL_1, 5f);
		// From 99 hits the boss dies after two more, which gives a win.
		Play.Find<BossLevel_1Behaviour>().countHit = 99;
		Until(game, () => Play.State == GameState.GAME_OVER, 10f, "X");
		game.Frames(1);
		RankingManager ranking = Play.Find<RankingManager>();
		int score = Play.Score.score;
		Assert.True(ranking.winObjects.activeSelf);
		Assert.False(ranking.loseObjects.activeSelf);
		// The win panel and gameOverButtons[7] show. The run's score becomes both the best score
		// and the carried ScoreNextLevel, and it appears in slot 4.
		Assert.True(ranking.gameOverButtons[7].gameObject.activeSelf);
		Assert.True(Play.Banner.IsShown);
		Assert.Equal(score, PlayerPrefs.GetInt("GetScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("ScoreNextLevel"));
		Assert.Equal(score.ToString(), ranking.ShowTextRanking[4].text);

		// The tap at (0, -3.5) loads Level_2, where the carried score is the starting score.
		game.Tap(0f, -3.5f);
		game.Hold(0.4f);
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Equal(GameState.PLAY, Play.State);
		Assert.True(Play.Banner.IsDestroyed);
		game.Frames(1);
		Assert.Equal(score, Play.Score.score);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShareAlwaysPostsTheBestScoreAndSignsInOnce()
	{
		Host game = Play.Start("Level_1");
		// The stored best of 900 is the one shared, whatever this run scored.
		PlayerPrefs.SetInt("GetScore", 900);
		game.Frames(1);
		// Calling the login directly before any share leaves FB signed out.
		FacebookBehaviour.FacebookBehaviourProperties.FacebookLogin();
		Assert.False(FB.IsLoggedIn);

		game.Hold(2f, "X");
		LoseLastLife(game);
		game.Frames(61);
		game.Tap(3f, -2f);
		game.Frames(10);
		game.Tap(3f, -2f);
		game.Frames(1);
		// Two shares post two captions, each with 900, but the output holds exactly one login
		// line.
		Assert.Equal(new[] { "My Scores: 900", "My Scores: 900" }, FB.Feeds.Select(post => post.LinkCaption));
		Assert.Single(Play.Output.Split('\n'), line => line.StartsWith("Facebook logged in"));
		Assert.Empty(FB.Requests);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AchievementsNeedASignedInPlayerAndCountsReachingTheirMark()
	{
		Host game = Play.Start("Level_1");
		game.Hold(2f, "X");
		// A run started directly in Level_1 reports no achievements or scores even with kills.
		LoseLastLife(game);
		game.Frames(2);
		Assert.True(Play.Score.countKilledEnemies > 0);
		Assert.Empty(PlayGamesPlatform.Instance.ReportedAchievements);
		Assert.Empty(PlayGamesPlatform.Instance.ReportedScores);

		game = Play.Start("Start_Menu");
		game.Hold(0.5f, "Start");
		// The achievement is checked as absent before each letter, so it is only allowed once all
		// four are collected; each letter is placed at the player's x.
		foreach (string letter in new[] { "LetterF", "LetterI", "LetterR", "LetterE" })
		{
			Assert.DoesNotContain("ACHIEVEMENT_ID_FIRE", PlayGamesPlatform.Instance.ReportedAchievements);
			Play.Spawn(letter, Play.Player.transform.position.x, 0f);
			game.Frames(2);
		}
		Assert.Equal(4, Play.Score.countLetters);
		Assert.Contains("ACHIEVEMENT_ID_FIRE", PlayGamesPlatform.Instance.ReportedAchievements);
		RankingManager ranking = Play.Find<RankingManager>();
		// With four letters, bonusImgs 1 to 4 and 7 to 10 show, and the bonus text reads "+400".
		Assert.All(new[] { 1, 2, 3, 4, 7, 8, 9, 10 }, i => Assert.True(ranking.bonusImgs[i].activeSelf));
		LoseLastLife(game);
		game.Frames(1);
		Assert.Equal("+400", ranking.ShowTextRanking[3].text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EachSoundStatePlaysItsOwnClipOnTheOneSoundManager()
	{
		var clips = new Dictionary<SoundState, string>
		{
			{ SoundState.BUTTON_CLIC, "buttonClic" }, { SoundState.PLAYER_SHOT, "playerShot" }, { SoundState.PLAYER_SHOT_MISSILE, "playerShotMissile" },
			{ SoundState.COMBO_1, "combo1" }, { SoundState.ENEMY_SHOT, "enemyShot" }, { SoundState.BOSS_SHOT, "bossShot" },
			{ SoundState.BOSS_BIG_WEAPON, "bossBigWeapon" }, { SoundState.BOSS_FORWARD, "bossForward" }, { SoundState.BOSS_CRACK, "bossCrack" },
			{ SoundState.BOSS_EXPLOSION, "bossExplosion" }, { SoundState.ENEMY_EXPLOSION, "enemyExplosion" }, { SoundState.HIT_PLAYER, "hitPlayer" },
			{ SoundState.HIT_CAMP_FORCE, "hitCampForce" }, { SoundState.HIT_BOSS, "hitBoss" }, { SoundState.CARROT_COLECT, "carrotColect" },
			{ SoundState.MISSILE_COLECT, "missileColect" }, { SoundState.FORCE_CAMP_COLECT, "forceCampColect" }, { SoundState.EGG_COLECT, "eggColect" },
			{ SoundState.LETTER_COLLECT, "letterColect" }, { SoundState.REVIVING, "rabbitReviving" }, { SoundState.LIFE_COLLECT, "lifeCollect" }
		};
		Host game = Play.Start("Start_Menu");
		game.Frames(1);
		// Each enum value must print exactly its own clip line. The indexer throws if a value has
		// no entry in clips.
		foreach (SoundState state in Enum.GetValues(typeof(SoundState)))
		{
			int before = Play.Output.Length;
			SoundManager.PlaySound(state);
			Assert.Equal("Sound: " + clips[state], Play.Output.Substring(before).Trim());
		}
		// The 21 names are all different, so no two states share a clip.
		Assert.Equal(21, clips.Values.Distinct().Count());

		SoundManager sounds = Play.Find<SoundManager>();
		// The SoundManager found in the menu must be the very object in Level_1, and the only one.
		game.Hold(0.5f, "Start");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Same(sounds, Play.Find<SoundManager>());
		Assert.Equal(1, Play.Count<SoundManager>());
		Assert.Empty(Engine.Exceptions);
	}

	// Plays frame by frame, holding the keys named, until the condition holds; fails after that many seconds.
	static void Until(Host game, Func<bool> done, float seconds, params string[] keys)
	{
		// Checking done before each step allows 0 steps. With seconds 3.2 the assert fails at
		// frame 192 if done never holds.
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < seconds * 60, "Still waiting after " + seconds + " s: " + game.Status());
			game.Hold(Frame, keys);
		}
	}

	// The player's last life taken by enemies flying into it (the first ones may only break its shield).
	static void LoseLastLife(Host game)
	{
		// Setting CountLife to 1 makes one lost life enough, whatever was stored before.
		PlayerPrefs.SetInt("CountLife", 1);
		for (int i = 0; i < 5 && PlayerPrefs.GetInt("CountLife") > 0; i++)
		{
			Vector3 at = Play.Player.transform.position;
			// Each enemy starts 0.5 units to the right of the player, at its height, and is given
			// one frame. Up to 5 tries are made, and the loop stops once CountLife reaches 0.
			Play.Spawn("EnemyRed", at.x + 0.5f, at.y);
			game.Frames(1);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("CountLife"));
	}

	// The waves as if gone by: the boss comes in at the next second of play.
	static void SkipWaves()
	{
		SpawnEnemiesController spawner = Play.Find<SpawnEnemiesController>();
		// Every countdown gets the same value, taken from entry 36 of timeToInstantiate plus 14.
		// The array must therefore have at least 37 entries.
		for (int i = 0; i < spawner.countTime.Length; i++)
		{
			spawner.countTime[i] = spawner.timeToInstantiate[36] + 14;
		}
	}

	static bool EggsAt(float y)
	{
		// Finds every live egg; the 0.01 tolerance absorbs float error in its y.
		return UnityEngine.Object.FindObjectsOfType<EggBehaviour>().Any(egg => Math.Abs(egg.transform.position.y - y) < 0.01f);
	}

	static void Near(float expected, float actual, float tolerance)
	{
		// The range is inclusive: expected -1.5 with tolerance 0.05 accepts -1.55 to -1.45.
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}
}
