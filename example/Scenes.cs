// The host that plays Unity's part: builds the game's five scenes in code, as their scene files would have them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every scene from code, with no scene files: Host assigns Build to Engine.SceneBuilder,
/// and each helper below creates GameObjects with Make, adds components and fills their fields
/// directly. Objects passed to Prefab are registered with Engine.MakePrefab to serve as templates,
/// and Hidden deactivates what the game switches on later.
/// </summary>
public static class Scenes
{
	// The bullet that the player's special-shot clip releases (Host plays the clip); set by each level.
	public static GameObject SpecialShot;

	// A level's waves, one entry for each of SpawnEnemiesController's 37: the second, what comes in (at x = 10) and its height.
	// "/A" and "/B" send an enemy along a path of way points first.
	static readonly (int time, string what, float y)[] Waves =
	{
		(1, "EnemyBlu", 0f), (2, "EnemyBlu", 1.5f), (3, "EnemyRed", 0f), (4, "Eggs", 0f), (5, "EnemyBlu", -1.5f),
		(6, "EnemyRocket", 0.5f), (7, "EnemyBlu/A", 2f), (8, "Eggs", 0.5f), (9, "EnemyBomb", -2.5f), (10, "LetterF", 2.5f),
		(11, "EnemyRed", -0.5f), (12, "Carrot", -2f), (13, "Eggs", -0.5f), (14, "EnemyBlu/B", -2f), (15, "EnemyRocket", -0.5f),
		(16, "EnemyRocket/A", 1f), (17, "LetterI", -2.5f), (18, "Eggs", 0f), (19, "ForceCamp", 0f), (20, "EnemyBomb", 2.5f),
		(21, "EnemyBlu", 0f), (22, "Eggs", -0.3f), (23, "EnemyRocket", 2f), (24, "LetterR", 1f), (25, "EnemyRed", -0.5f),
		(26, "Missile", -1f), (27, "Eggs", 0.3f), (28, "Eggs", 0f), (29, "EnemyBomb", 0f), (30, "LetterE", -1f),
		(31, "Eggs", 0f), (32, "EnemyRocket", -2f), (33, "Life", 0f), (34, "EnemyRed", 0.5f), (35, "Eggs", -0.5f),
		(36, "EnemyBlu/A", -1f), (37, "EnemyRed", 0f)
	};

	/// <summary>
	/// Only these five exact names are accepted. Any other name throws ArgumentException, the
	/// exception type that Program catches around Host.Start to print the list of scenes.
	/// </summary>
	public static void Build(string name)
	{
		switch (name)
		{
			case "Splash":
				Splash();
				break;
			case "Start_Menu":
				StartMenu();
				break;
			case "Level_1":
			case "Level_2":
			case "Level_3":
				// The last character less '0' gives the level's number: "Level_2" gives '2' - '0'
				// = 2. Only the three level names reach this line, so the result is always 1, 2 or
				// 3.
				Level(name[name.Length - 1] - '0');
				break;
			default:
				throw new ArgumentException("There is no scene named " + name);
		}
	}

	#region Scenes

	static void Splash()
	{
		MainCamera();
		// The splash is a single drawn object at the origin that carries SplashScreenAnimation.
		Draw(Make("splash_logo", null, 0f, 0f)).gameObject.AddComponent<SplashScreenAnimation>();
	}

	static void StartMenu()
	{
		// The camera comes first. Its "MainCamera" tag makes it Camera.main, which
		// Host.ScreenPoint uses to turn world points into touch positions.
		MainCamera();
		Sounds();
		Loading();
		Clouds();
		Draw(Make("menu_background", null, 0f, 0f));
		Draw(Make("title", null, 0f, 2.5f));

		GameObject credits = Make("credits", null, 0f, -5f);
		Draw(credits);
		// The credits reuse the cloud scroller, here with a touchpad for swiping.
		CloudBehaviour scroll = credits.AddComponent<CloudBehaviour>();
		scroll.speed = 1f;
		scroll.speedSwipe = 1f;
		scroll.touchPad = Make("credits_touchpad", null, 0f, 0f).AddComponent<TouchpadBehaviour>();
		// The credits touchpad's zone is 8 by 6 world units around the origin.
		scroll.touchPad.TouchZoneSize = new Vector2(8f, 6f);

		GameObject tutorial = Make("tutorial_menu", null, 0f, 0f);
		Draw(tutorial);
		SwipeTest swipe = tutorial.AddComponent<SwipeTest>();
		// The two tutorial pages are children of the tutorial object, at x = -2 and x = 2, and
		// each has its own Animator.
		swipe.tutorialImgs = new[] { Animated(Make("tutorial_page_1", tutorial, -2f, 0.5f)), Animated(Make("tutorial_page_2", tutorial, 2f, 0.5f)) };
		swipe.tutorialSelectedImg = Draw(Make("tutorial_selected", tutorial, 0f, -3f));
		// Like every Sprite made here, this one carries only a name.
		swipe.newTutorialSelectedImg = new Sprite { name = "tutorial_selected_2" };

		StartMenuController menu = Make("start_menu", null, 0f, 0f).AddComponent<StartMenuController>();
		// The credits and tutorial objects get their Animators here, after their other components,
		// and the menu controller holds those Animators.
		menu.credits = credits.AddComponent<Animator>();
		menu.tutorialObjects = tutorial.AddComponent<Animator>();
		menu.gameSounds = new[] { Music("menu_music", true) };
		// Buttons use the default 1.6 by 1 box unless a size is given. The close button is a child
		// of the tutorial object, so it moves and hides with it.
		menu.menuButtons = new[]
		{
			Button("button_play", null, 0f, -1f, 3f, 1.2f),
			Button("button_leaderboard", null, -6f, -4f),
			Button("button_invite", null, 0f, -4f),
			Button("button_credits", null, 3f, -4f),
			Button("button_rate", null, -7.5f, 4f),
			Button("button_achievements", null, -3f, -4f),
			Button("button_tutorial", null, 0f, -2.5f, 2.4f, 1f),
			Button("button_close_tutorial", tutorial, 7f, 3.5f, 1.2f, 1.2f),
			Button("button_more_games", null, 6f, -4f)
		};
	}

	// The three levels: the same HUD, player, waves and panels; each its own boss.
	static void Level(int number)
	{
		// The camera's transform is also handed to the parallax manager.
		GameObject camera = MainCamera();
		Sounds();
		Loading();
		Clouds();
		Parallax(camera);
		// One Kit per level build, so the particles, pop-ups and bullets it makes are shared by
		// every prefab in this level.
		Kit kit = new Kit();
		AdManager ads = Make("AdManager", null, 0f, 0f).AddComponent<AdManager>();

		// The pads: joystick at the bottom left, shot and missile pads at the bottom right.
		GameObject pads = Make("pads", null, 0f, 0f);
		GameObject stick = Make("joystick", pads, -7f, -3.3f);
		Draw(stick);
		JoystickBehaviour joystick = stick.AddComponent<JoystickBehaviour>();
		joystick.radius = 1.5f;
		stick.AddComponent<DirectionalPad>();
		GameObject shotPad = Make("button_shot", pads, 7.2f, -3.6f);
		Draw(shotPad);
		Animator shotAnimation = shotPad.AddComponent<Animator>();
		TouchpadBehaviour shot = shotPad.AddComponent<TouchpadBehaviour>();
		shot.TouchZoneSize = new Vector2(2.4f, 2f);
		shotPad.AddComponent<TouchButtonShot>();
		GameObject missilePad = Make("button_missile", pads, 7.2f, -1.4f);
		Draw(missilePad);
		TouchpadBehaviour missile = missilePad.AddComponent<TouchpadBehaviour>();
		// A zero touch zone.
		missile.TouchZoneSize = Vector2.zero;
		GameObject missileAnimation = Animated(Make("button_missile_animation", missilePad, 0f, 0f)).gameObject;
		GameObject borderGroup = Make("missile_borders", missilePad, 0f, 0f);
		GameObject[] borders = new GameObject[8];
		// Eight borders on a circle of radius 0.9 at 45° steps. For example, i = 2 gives angle
		// π/2, which places the border at (0, 0.9). Each border starts hidden.
		for (int i = 0; i < borders.Length; i++)
		{
			double angle = i * Math.PI / 4;
			borders[i] = Hidden(Draw(Make("missile_border_" + i, borderGroup, 0.9f * (float)Math.Cos(angle), 0.9f * (float)Math.Sin(angle))).gameObject);
		}
		GameObject missileCollider = Hidden(Make("missile_collider", missilePad, 0f, 0f));
		// The animation and border group are hidden only after the player's fields point at them.
		Hidden(missileAnimation);
		Hidden(borderGroup);

		// The HUD (GUIGame), the special bar and the pause menu.
		GameObject hud = Make("hud", null, 0f, 0f);
		GameObject[] lives = new GameObject[3];
		// The lives sit at x = -8.2, -7.5 and -6.8, at y = 3.7.
		for (int i = 0; i < lives.Length; i++)
		{
			lives[i] = Draw(Make("life_" + i, hud, -8.2f + 0.7f * i, 3.7f)).gameObject;
		}
		TouchButton pause = Button("button_pause", hud, 8.2f, 4.4f, 1f, 1f);
		GameObject specialBar = Make("special_bar", null, 0f, 4.4f);
		GameObject barFill = Draw(Make("special_bar_fill", specialBar, -1.5f, 0f)).gameObject;
		// The fill is scaled to 0.577 by 0.5. In the bar array the fill comes first and the border
		// second.
		barFill.transform.localScale = new Vector3(0.577f, 0.5f, 1f);
		GameObject[] bar = { barFill, Draw(Make("special_bar_border", specialBar, 0f, 0f)).gameObject };
		GameObject[] combo = { Draw(Make("combo_1", specialBar, -1.6f, 0f)).gameObject, Draw(Make("combo_2", specialBar, 3f, 0f)).gameObject };
		Animator pauseMenu = Animated(Make("pause_menu", null, 0f, 1.5f));
		// The pause button comes first, then the four pause-menu buttons, which are children of
		// the pause menu's object.
		TouchButton[] hudButtons =
		{
			pause,
			Button("button_sound", pauseMenu.gameObject, -3f, 0f),
			Button("button_restart", pauseMenu.gameObject, -1f, 0f),
			Button("button_menu", pauseMenu.gameObject, 1f, 0f),
			Button("button_touchpad", pauseMenu.gameObject, 3f, 0f)
		};

		// Level 1's tutorials, each closed by its button (the fourth by leaving the pause).
		GameObject[] tutorials = new GameObject[4];
		TouchButton[] closeTutorials = new TouchButton[3];
		// Four tutorials share three close buttons, so for i = 3 the test fails and that tutorial
		// gets none. All four start hidden.
		for (int i = 0; i < tutorials.Length; i++)
		{
			tutorials[i] = Animated(Make("tutorial_" + (i + 1), null, 0f, 0.5f)).gameObject;
			if (i < closeTutorials.Length)
			{
				closeTutorials[i] = Button("button_close_tutorial_" + (i + 1), tutorials[i], 0f, -0.5f, 1.6f, 1f);
			}
			Hidden(tutorials[i]);
		}

		// The player.
		GameObject body = Make("Player", null, -5f, 0f, "Player");
		Draw(body);
		body.AddComponent<Animator>();
		Box(body, 1f, 0.8f);
		PlayerBehaviour player = body.AddComponent<PlayerBehaviour>();
		// Host sends "Active" to the object holding the TestEvent, which is the player itself.
		body.AddComponent<TestEvent>().player = player;
		player.movementSpeed = 5f;
		player.joystick = joystick;
		player.shotButton = shot;
		player.missileButton = missile;
		player.buttonShotAnimation = shotAnimation;
		player.buttonMissileAnimation = missileAnimation;
		player.missileBorder = borders;
		player.groupMissileBorder = borderGroup;
		player.groupMissileCollider = missileCollider;
		player.specialBar = bar;
		player.showComboImg = combo;
		// Index 0 is the bullet muzzle at (0.8, 0) from the body; index 1 is the missile muzzle at
		// (0.5, -0.4).
		player.bulletPosition = new[] { Make("bullet_position", body, 0.8f, 0f).transform, Make("missile_position", body, 0.5f, -0.4f).transform };
		// The order is the simple bullet, then the first special bullet, then the missile.
		player.bullet = new[]
		{
			kit.Shot<PlayerSimpleBulletBehaviour>("PlayerBullet", 10f, 0.4f, kit.PlayerScores).gameObject,
			kit.Shot<SpecialBullet_1Behaviour>("SpecialBullet_1", 12f, 0.8f, kit.PlayerScores).gameObject,
			kit.Missile()
		};
		player.playerParticles = new[] { kit.smoke, Particle("combo_flash", 0.5f) };
		player.hitAnimations = new[] { Hidden(Animated(Make("hit_animation", body, 0f, 0f)).gameObject) };
		player.rabbitEar = Draw(Make("rabbit_ear", body, -0.2f, 0.6f));
		// The shield is a child of the player, tagged "ForceCamp", with a circle of radius 1.1
		// that spins at 90. It starts hidden until the player's script shows it.
		GameObject forceCamp = Make("force_camp", body, 0f, 0f, "ForceCamp");
		Animated(forceCamp);
		forceCamp.AddComponent<CircleCollider2D>().radius = 1.1f;
		forceCamp.AddComponent<ForceCampSpin>().rotateSpeed = 90f;
		player.forceCamp = Hidden(forceCamp);
		// Reassigned on every level build, so Host always instantiates the bullet built for the
		// current level.
		SpecialShot = kit.Shot<SpecialBullet_3Behaviour>("SpecialBullet_3", 10f, 1.5f, kit.PlayerScores).gameObject;
		SpecialShot.AddComponent<TimeToDestroyParticle>().timeToDestroy = 2.5f;

		// The boss, its music and the waves that lead to it.
		GameObject boss = Boss(number, kit);
		MusicManager music = Make("music", null, 0f, 0f).AddComponent<MusicManager>();
		// Only the level music starts enabled; the two boss tracks start with disabled
		// AudioSources.
		music.gameSounds = new[] { Music("level_music", true), Music("boss_music", false), Music("boss_almost_dying_music", false) };
		music.boss = boss.GetComponent<BossBehaviourBase>();
		music.gameSoundVolume = 0.5f;
		// Two mirrored paths, each with two way points: path A runs from (4, 3.5) to (1.5, 2), and
		// path B is the same with y negated.
		Transform[][] paths = { WayPoints("path_a", (4f, 3.5f), (1.5f, 2f)), WayPoints("path_b", (4f, -3.5f), (1.5f, -2f)) };
		SpawnEnemiesController spawner = Make("enemy_spawner", null, 0f, 0f).AddComponent<SpawnEnemiesController>();
		// Both arrays are sized to Waves.Length and filled index by index, so time i pairs with
		// prefab i. Each entry builds its own prefab, even when the kind repeats.
		spawner.timeToInstantiate = new int[Waves.Length];
		spawner.enemy = new GameObject[Waves.Length];
		for (int i = 0; i < Waves.Length; i++)
		{
			spawner.timeToInstantiate[i] = Waves[i].time;
			spawner.enemy[i] = Wave(kit, Waves[i].what, Waves[i].y, paths);
		}
		spawner.boss = boss;
		SpawnEggController eggs = Make("egg_spawner", null, 0f, 0f).AddComponent<SpawnEggController>();
		eggs.eggsSpawn = new GameObject[10];
		// Slots 0–7 are egg rows at y = -3 + 0.85·i (i = 7 gives 2.95), timed at 6 to 13 s. Only
		// those eight times are set here. Slots 8 and 9 hold the shield and missile collectables.
		for (int i = 0; i < 8; i++)
		{
			eggs.eggsSpawn[i] = EggRow(kit, -3f + 0.85f * i);
			eggs.timeToInstantiateEggs[i] = 6f + i;
		}
		eggs.eggsSpawn[8] = Collectable(kit, "ForceCamp", 0f);
		eggs.eggsSpawn[9] = Collectable(kit, "Missile", 0f);
		eggs.timeToInstantiateForceFieldBoss_3 = 20f;
		eggs.timeToInstantiateMisileBoss_3 = 25f;

		// The score, the ranking panels and the revive offer.
		ScoreCounter score = Make("score_counter", null, 0f, 0f, "ScoreCounter").AddComponent<ScoreCounter>();
		score.showScore = Text("score", hud, -7f, 4.4f);
		score.showBestScore = Text("best_score", hud, -4f, 4.4f);
		score.showChocolateEggs = Text("chocolate_eggs", hud, 5f, 4.4f);
		score.life = lives;
		score.joystick = pads;
		score.GUIGame = hud;
		// The extra life is a Life collectable prefab at height 1.
		score.extraLife = Collectable(kit, "Life", 1f);
		RankingManager ranking = Make("ranking", null, 0f, 0f).AddComponent<RankingManager>();
		score.rankingManager = ranking;
		ranking.adManager = ads;
		ranking.player = body;
		ranking.loseObjects = Hidden(Draw(Make("lose_panel", ranking.gameObject, 0f, 0f)).gameObject);
		ranking.winObjects = Hidden(Draw(Make("win_panel", ranking.gameObject, 0f, 0f)).gameObject);
		ranking.gameOverButtons = new TouchButton[8];
		ranking.ShowTextRanking = new TextMesh[8];
		ranking.bonusImgs = new GameObject[11];
		// The lose panel takes slots 0–3 of both arrays and the win panel slots 4–7.
		for (int panel = 0; panel < 2; panel++)
		{
			GameObject objects = panel == 0 ? ranking.loseObjects : ranking.winObjects;
			int first = 4 * panel;
			ranking.gameOverButtons[first] = Button("button_menu", objects, -3f, -2f);
			ranking.gameOverButtons[first + 1] = Button("button_restart", objects, 0f, -2f);
			ranking.gameOverButtons[first + 2] = Button("button_share", objects, 3f, -2f);
			ranking.gameOverButtons[first + 3] = Button("button_next_level", objects, 0f, -3.5f);
			string[] texts = { "score", "chocolate_eggs", "best_score", "bonus" };
			for (int i = 0; i < texts.Length; i++)
			{
				// Texts 0 and 1 sit at x = -2, texts 2 and 3 at x = 2. Even indices sit at y = 2.5
				// and odd ones at y = 1.5. For example, "best_score" (i = 2) is placed at (2,
				// 2.5).
				ranking.ShowTextRanking[first + i] = Text("ranking_" + texts[i], objects, i < 2 ? -2f : 2f, i % 2 == 0 ? 2.5f : 1.5f);
			}
		}
		// Images 0–5 go on the lose panel and 6–10 on the win panel, at x = -3 + 1.2·k, where k
		// restarts at 6. For example, i = 8 gives k = 2, so x = -0.6.
		for (int i = 0; i < ranking.bonusImgs.Length; i++)
		{
			GameObject objects = i < 6 ? ranking.loseObjects : ranking.winObjects;
			ranking.bonusImgs[i] = Hidden(Draw(Make("bonus_" + i, objects, -3f + 1.2f * (i < 6 ? i : i - 6), 0.5f)).gameObject);
		}
		// The revive panel and its two buttons start hidden under the ranking object. The
		// countdown text and the fade are separate root objects.
		ranking.reviveObjects = Hidden(Draw(Make("revive_panel", ranking.gameObject, 0f, 0f)).gameObject);
		ranking.yesButton = Button("button_revive_yes", ranking.reviveObjects, -2f, 0f);
		ranking.noButton = Button("button_revive_no", ranking.reviveObjects, 2f, 0f);
		ranking.showTimeToGameOVer = Text("revive_time_left", ranking.reviveObjects, 0f, 1.5f);
		ranking.reviveParticle = Hidden(Animated(Make("revive_particle", null, -5f, 0f)).gameObject);
		ranking.showTimeToRevive = Text("revive_countdown", null, 0f, 3f);
		ranking.fadeRevive = Hidden(Draw(Make("revive_fade", null, 0f, 0f)).gameObject);

		HudController hudController = Make("hud_controller", null, 0f, 0f).AddComponent<HudController>();
		hudController.musicManager = music;
		hudController.hudButtons = hudButtons;
		hudController.pauseAnimator = pauseMenu;
		// The three pad objects are the joystick, the shot pad and the missile pad.
		hudController.pads = new[] { stick, shotPad, missilePad };
		hudController.buttonsCloseTutorials = closeTutorials;
		hudController.tutorials = tutorials;
		hudController.playerSpecialBar = specialBar;
	}

	#endregion

	#region Level pieces

	static void Parallax(GameObject camera)
	{
		ParallaxManager parallax = Make("parallax", null, 0f, 0f).AddComponent<ParallaxManager>();
		Transform far = Draw(Make("background_far", null, 0f, 0f)).transform;
		Transform near = Draw(Make("background_near", null, 0f, -1f)).transform;
		// Make always puts z at 0, so the depths are set afterwards: the far image at z = 10, the
		// near image at z = 5.
		far.position = new Vector3(0f, 0f, 10f);
		near.position = new Vector3(0f, -1f, 5f);
		parallax.parallaxProperties = new ParallaxProperties { parallaxBackgroundImages = new[] { far, near }, smooth = 1f };
		parallax.cameraTransform = camera.transform;
	}

	static Transform[] WayPoints(string name, params (float x, float y)[] points)
	{
		// Each point becomes its own root object, and every point of one path shares the same
		// name.
		return Array.ConvertAll(points, point => Make(name, null, point.x, point.y).transform);
	}

	// A wave entry: an enemy, a row of eggs or a collectable, coming in at x = 10.
	static GameObject Wave(Kit kit, string what, float y, Transform[][] paths)
	{
		if (what == "Eggs")
		{
			return EggRow(kit, y);
		}
		// For an enemy, a trailing "/A" or "/B" picks the path, and Split keeps only the kind. For
		// example, "EnemyBlu/A" builds "EnemyBlu" on path A.
		if (what.StartsWith("Enemy"))
		{
			Transform[] path = what.EndsWith("/A") ? paths[0] : what.EndsWith("/B") ? paths[1] : null;
			return Enemy(kit, what.Split('/')[0], y, path);
		}
		// Anything else is treated as a collectable name.
		return Collectable(kit, what, y);
	}

	static GameObject Enemy(Kit kit, string kind, float y, Transform[] path)
	{
		// The enemy is tagged with its own kind name and starts at x = 10.
		GameObject go = Make(kind, null, 10f, y, kind);
		Draw(go);
		go.AddComponent<Animator>();
		EnemyBehaviourBase enemy;
		// The hit pop-up is -10 by default. Red changes it to -20 and rocket to -25; the bomb
		// keeps -10.
		string hitScore = "-10";
		switch (kind)
		{
			case "EnemyBlu":
				EnemyBluBehaviour blu = go.AddComponent<EnemyBluBehaviour>();
				blu.speed = -2f;
				blu.bullet = new[] { kit.enemyBullet };
				blu.bulletPosition = Make("bullet_position", go, -0.7f, 0f).transform;
				enemy = blu;
				break;
			case "EnemyRed":
				EnemyRedBehaviour red = go.AddComponent<EnemyRedBehaviour>();
				red.speed = -3f;
				red.bullet = new[] { kit.enemyBullet };
				red.bulletPosition = Make("bullet_position", go, -0.7f, 0f).transform;
				enemy = red;
				hitScore = "-20";
				break;
			case "EnemyRocket":
				go.AddComponent<AudioSource>().enabled = false;
				EnemyRocketBehaviour rocket = go.AddComponent<EnemyRocketBehaviour>();
				rocket.speed = -6f;
				enemy = rocket;
				hitScore = "-25";
				break;
			// Every kind other than the three above lands here. In Waves that is only "EnemyBomb".
			default:
				go.AddComponent<Rigidbody2D>();
				EnemyBombBehaviour bomb = go.AddComponent<EnemyBombBehaviour>();
				bomb.smooth = 2.5f;
				// The bar's width falls by 2 each second from 8: at 0 after 4 s, the bomb explodes.
				GameObject bar = Make("health_bar", go, 0f, 0f);
				// A circle of radius 0.01 on the bar.
				bar.AddComponent<CircleCollider2D>().radius = 0.01f;
				HealthBar health = bar.AddComponent<HealthBar>();
				health.timeToExplode = 1f;
				health.foreground = Draw(Make("health_bar_foreground", bar, 0f, 0.6f)).gameObject;
				health.foreground.transform.localScale = new Vector3(8f, 0.2f, 1f);
				enemy = bomb;
				break;
		}
		// The bomb collides through a circle of radius 0.45; every other enemy uses a 1.2 by 0.9
		// box.
		if (kind == "EnemyBomb")
		{
			go.AddComponent<CircleCollider2D>().radius = 0.45f;
		}
		else
		{
			Box(go, 1.2f, 0.9f);
		}
		enemy.explosionParticle = new[] { kit.explosion };
		enemy.triggerParticle = kit.spark;
		// The enemy's hit-score pop-ups are its hitScore and "+20", in that order.
		enemy.showHitScore = new[] { kit.Pop(hitScore), kit.Pop("+20") };
		if (path != null)
		{
			go.AddComponent<FollowWayPoint>().wayPoints = path;
		}
		return Prefab(go);
	}

	// Five eggs in a row; each moves itself (and, in a boss fight, its objectToMove: itself again).
	static GameObject EggRow(Kit kit, float y)
	{
		// The row starts at x = 10 and each egg is 0.8 further right: 10, 10.8, 11.6, 12.4 and
		// 13.2. Each egg has its own collider and script.
		GameObject row = Make("Eggs", null, 10f, y);
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Make("Egg", row, 0.8f * i, 0f);
			Draw(go);
			go.AddComponent<CircleCollider2D>().radius = 0.3f;
			EggBehaviour egg = go.AddComponent<EggBehaviour>();
			egg.speed = -3f;
			egg.eggColectParticle = kit.collect;
			egg.objectToMove = go;
			egg.showHitScore = kit.Pop("+20");
		}
		return Prefab(row);
	}

	// What the player's trigger collects: Carrot, ForceCamp, Life, Missile or a letter LetterF, LetterI, LetterR, LetterE.
	static GameObject Collectable(Kit kit, string what, float y)
	{
		// Letters are tagged with their own name; every other collectable is "Untagged".
		GameObject go = Make(what, null, 10f, y, what.StartsWith("Letter") ? what : "Untagged");
		Draw(go);
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		// Carrots give +50; shields, lives, missiles and letters give +100. All of them move at
		// -2.
		switch (what)
		{
			case "Carrot":
				CarrotBehaviour carrot = go.AddComponent<CarrotBehaviour>();
				carrot.speed = -2f;
				carrot.carrotColectParticle = kit.collect;
				carrot.objectToMove = go;
				carrot.showHitScore = kit.Pop("+50");
				break;
			case "ForceCamp":
				ForceCampCollectBehaviour shield = go.AddComponent<ForceCampCollectBehaviour>();
				shield.speed = -2f;
				shield.forceCampColectParticle = kit.collect;
				shield.showHitScore = kit.Pop("+100");
				break;
			case "Life":
				LifeCollectBehaviour life = go.AddComponent<LifeCollectBehaviour>();
				life.speed = -2f;
				life.LifeColectParticle = kit.collect;
				life.objectToMove = go;
				life.showHitScore = kit.Pop("+100");
				break;
			case "Missile":
				MissileCollectBehaviour missile = go.AddComponent<MissileCollectBehaviour>();
				missile.speed = -2f;
				missile.missileColectParticle = kit.collect;
				missile.showHitScore = kit.Pop("+100");
				break;
			default:
				LetterCollect letter = go.AddComponent<LetterCollect>();
				letter.speed = -2f;
				letter.letterColectParticle = kit.collect;
				letter.objectToMove = go;
				letter.showHitScore = kit.Pop("+100");
				break;
		}
		return Prefab(go);
	}

	// The level's boss, waiting (inactive, below the screen) for SpawnEnemiesController to bring it in.
	static GameObject Boss(int number, Kit kit)
	{
		string name = "Boss_" + number;
		// Both the name and the tag are "Boss_N". For level 1, Host's "BossComeInLevel_1" clip
		// lerps the boss from where it is to rightWayPoints[1], which is set to (5.5, -0.5) below.
		GameObject go = Make(name, null, 4.917455f, -8.200038f, name);
		Draw(go);
		go.AddComponent<Animator>();
		Box(go, 3f, 4f);
		// Weapons: right (aimed), left, up and down on the right side, a spinning one with four muzzles, and two big ones on top.
		Animator right = Animated(Make("right_weapon", go, -1.6f, 1.5f, "RightWeapon"));
		Animator left = Animated(Make("left_weapon", go, -1.4f, -2.2f, "LeftWeapon"));
		Animator up = Animated(Make("right_weapon_up", go, -1.4f, 1.8f));
		Animator down = Animated(Make("right_weapon_down", go, -1.4f, -1.8f));
		Animator bigRight = Animated(Make("big_weapon_right", go, 0.6f, 2.1f, "BigWeaponRight"));
		Animator bigLeft = Animated(Make("big_weapon_left", go, -0.6f, 2.1f, "BigWeaponLeft"));
		GameObject spin = Draw(Make("left_weapon_spin", go, -0.8f, -1.6f)).gameObject;
		Transform[] spinMuzzles = new Transform[4];
		for (int i = 0; i < spinMuzzles.Length; i++)
		{
			// The four muzzles sit at radius 0.5 at 0°, 90°, 180° and 270°, each rotated by 90·i +
			// 180 about z. For example, i = 1 sits at (0, 0.5) with a rotation of 270.
			spinMuzzles[i] = Make("spin_muzzle_" + i, spin, 0.5f * (float)Math.Cos(i * Math.PI / 2), 0.5f * (float)Math.Sin(i * Math.PI / 2)).transform;
			spinMuzzles[i].rotation = Quaternion.Euler(0f, 0f, 90f * i + 180f);
		}
		// Each muzzle becomes a child of its weapon's object, named after the weapon with
		// "_muzzle" added.
		Transform Muzzle(Animator weapon, float x, float y)
		{
			return Make(weapon.name + "_muzzle", weapon.gameObject, x, y).transform;
		}
		Transform[] muzzles = { Muzzle(right, -0.6f, 0f), Muzzle(left, -0.6f, 0f), Muzzle(up, -0.6f, 0f), Muzzle(down, -0.6f, 0f), Muzzle(bigRight, 0f, 0.5f), Muzzle(bigLeft, 0f, 0.5f) };
		// Boss 1 gets 2 weapons and 6 muzzle positions, boss 2 gets 4 and 4, and boss 3 gets 6 and
		// 10. The positions array's order is what the boss script receives.
		Animator[] weapons = number == 1 ? new[] { right, left } : number == 2 ? new[] { right, left, up, down } : new[] { right, left, up, down, bigRight, bigLeft };
		Transform[] positions = number == 1 ? new[] { muzzles[0], muzzles[1], spinMuzzles[0], spinMuzzles[1], spinMuzzles[2], spinMuzzles[3] }
			: number == 2 ? new[] { muzzles[0], muzzles[1], muzzles[2], muzzles[3] }
			: new[] { muzzles[0], muzzles[1], spinMuzzles[0], spinMuzzles[1], spinMuzzles[2], spinMuzzles[3], muzzles[4], muzzles[5], muzzles[2], muzzles[3] };

		GameObject[] cracks = new GameObject[3];
		for (int i = 0; i < cracks.Length; i++)
		{
			// The three cracks sit at x = -0.5, 0 and 0.5 on the boss and start hidden.
			cracks[i] = Hidden(Draw(Make("crack_" + (i + 1), go, -0.5f + 0.5f * i, 0.5f)).gameObject);
		}
		GameObject[] tails = { Draw(Make("tail_1", go, 1.4f, -0.5f)).gameObject, Draw(Make("tail_2", go, 1.4f, -1.2f)).gameObject };

		BossBehaviourBase boss = number == 1 ? go.AddComponent<BossLevel_1Behaviour>() : number == 2 ? go.AddComponent<BossLevel_2Behaviour>() : (BossBehaviourBase)go.AddComponent<BossLevel_3Behaviour>();
		boss.bossParticles = new[] { kit.hit, kit.explosion, Animated(Make("boss_death_smoke", go, 0f, 0f)).gameObject };
		boss.triggerParticle = kit.spark;
		boss.triggerBigBulletParticle = Particle("big_shot_spark", 0.4f);
		// The boss's hit-score pop-ups are "+20" and "-50".
		boss.showHitScore = new[] { kit.Pop("+20"), kit.Pop("-50") };

		// The fields that each boss script declares for itself.
		dynamic fight = boss;
		fight.weaponAnimation = weapons;
		fight.weaponPosition = positions;
		fight.bossBullet = new[] { kit.bossBullet, kit.bossSpinBullet, kit.bigBullet, kit.bigUpBullet };
		// Both way-point lists have three points.
		fight.leftWayPoints = WayPoints(name + "_left_way_point", (1.5f, 1.6f), (1.5f, 0.5f), (1.5f, -0.9f));
		fight.rightWayPoints = WayPoints(name + "_right_way_point", (5.5f, 1.5f), (5.5f, -0.5f), (6.5f, 0.5f));
		fight.crack = cracks;
		fight.lifeBarBorder = Hidden(Draw(Make(name + "_life_bar_border", null, 8.4f, 0f)).gameObject);
		fight.lifeBar = Hidden(Draw(Make(name + "_life_bar", null, 8.4f, 0f)).gameObject);
		fight.timeToShotRight = 3f;
		fight.timeToShotLeft = 4f;
		// Only the subclass that was added for this level number matches.
		switch (boss)
		{
			case BossLevel_1Behaviour first:
				first.smooth = 2f;
				first.timeToAim = 45f;
				first.leftWeaponSpin = spin;
				first.spinSpeed = 60f;
				first.timeToShotSpinWeapon = new[] { 2.5f, 3f, 3.5f, 4f };
				break;
			case BossLevel_2Behaviour second:
				second.smooth = 4f;
				second.tail = tails;
				second.timeToShotRightUp = 4f;
				second.timeToShotRightDown = 4.5f;
				break;
			case BossLevel_3Behaviour third:
				third.smooth = 6f;
				third.tail = tails;
				third.leftWeaponSpin = spin;
				third.spinSpeed = 100f;
				third.canSpinWeapon = true;
				third.timeToShotSpinWeapon = new[] { 2.5f, 3f, 3.5f, 4f };
				third.timeToShotBigRight = 3f;
				third.timeToShotBigUpRight = 4f;
				third.timeToShotBigUpLeft = 4.5f;
				third.timeToShotRightUp = 4f;
				third.timeToShotRightDown = 4.5f;
				// The small right weapon goes and the big ones come with the weapon switches.
				third.objectsToHide = new[]
				{
					Draw(Make("small_weapons", go, -1.6f, 0.4f)).gameObject,
					Hidden(Draw(Make("big_up_weapons", go, 0f, 2.1f)).gameObject),
					Hidden(Draw(Make("big_right_weapon", go, -1.6f, 1f)).gameObject)
				};
				break;
		}
		// The boss is built completely and then deactivated.
		return Hidden(go);
	}

	#endregion

	#region Shared pieces

	// The prefabs that many others share: particles, score pop-ups and bullets.
	class Kit
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the particles already exist when
		/// the bullets are made.
		/// </summary>
		public readonly GameObject explosion = Particle("explosion", 0.8f);
		public readonly GameObject hit = Particle("hit", 0.4f);
		public readonly GameObject spark = Particle("shot_spark", 0.3f);
		public readonly GameObject collect = Particle("collect_sparkle", 0.6f);
		public readonly GameObject smoke = Particle("player_smoke", 0.5f);
		/// <summary>
		/// The player's bullet pop-ups.
		/// </summary>
		public readonly string[] PlayerScores = { "+20", "+40", "+50", "+100", "+200" };
		public readonly GameObject enemyBullet, bossBullet, bossSpinBullet, bigBullet, bigUpBullet;
		/// <summary>
		/// The pop-up prefabs, keyed by their text.
		/// </summary>
		readonly Dictionary<string, GameObject> pops = new Dictionary<string, GameObject>();

		public Kit()
		{
			// The enemy bullet speed and the boss bullet speeds are all negative.
			enemyBullet = Shot<EnemySimpleBulletBehaviour>("EnemyBullet", -6f, 0.3f, "-10").gameObject;
			bossBullet = Shot<BossSimpleBulletBehaviour>("BossBullet", -6f, 0.4f, "-50").gameObject;
			bossSpinBullet = Shot<BossSimpleBulletBehaviour>("BossSpinBullet", -4f, 0.3f, "-50").gameObject;
			bigBullet = Shot<BossSimpleBulletBehaviour>("BossBigBullet", -7f, 1f, "-50").gameObject;
			BossSimpleBulletBehaviour up = Shot<BossSimpleBulletBehaviour>("BossBigUpBullet", -4f, 0.8f, "-50");
			// Only the big up bullet gets a vertical speed, of 0.8.
			up.speedY = 0.8f;
			bigUpBullet = up.gameObject;
			// The boss's bullets fly every way; those that leave the screen go after a while.
			foreach (GameObject bullet in new[] { bossBullet, bossSpinBullet, bigBullet, bigUpBullet })
			{
				bullet.AddComponent<TimeToDestroyParticle>().timeToDestroy = 6f;
			}
		}

		// A score that shows for a moment where it was won or lost.
		public GameObject Pop(string text)
		{
			// Each text is built once. Later calls with the same text, such as the many "+20"s,
			// return the same prefab.
			if (!pops.TryGetValue(text, out GameObject pop))
			{
				pop = Prefab(Text("score_" + text, null, 0f, 0f, text).gameObject);
				pop.AddComponent<Animator>();
				pop.AddComponent<TimeToDestroyParticle>().timeToDestroy = 0.8f;
				pops[text] = pop;
			}
			return pop;
		}

		/// <summary>
		/// Makes a bullet prefab with a box collider of size by 0.6·size; for example, size 0.4
		/// gives 0.4 by 0.24. Both hit-particle entries are the same hit prefab, and each score
		/// becomes a cached pop-up.
		/// </summary>
		public T Shot<T>(string name, float speed, float size, params string[] scores) where T : BulletBehaviourBase
		{
			GameObject go = Make(name, null, 0f, 0f);
			Draw(go);
			Box(go, size, size * 0.6f);
			T shot = go.AddComponent<T>();
			shot.speed = speed;
			shot.hitParticle = new[] { hit, hit };
			shot.showHitScore = Array.ConvertAll(scores, Pop);
			Prefab(go);
			return shot;
		}

		public GameObject Missile()
		{
			// The missile is a bullet at speed 8 with the player's scores, plus its own smooth
			// value.
			MissileBulletBehaviour missile = Shot<MissileBulletBehaviour>("Missile", 8f, 0.5f, PlayerScores);
			missile.smooth = 8f;
			return missile.gameObject;
		}
	}

	/// <summary>
	/// A drawn, animated prefab that carries its lifetime in seconds.
	/// </summary>
	static GameObject Particle(string name, float seconds)
	{
		GameObject go = Make(name, null, 0f, 0f);
		Draw(go);
		go.AddComponent<Animator>();
		go.AddComponent<TimeToDestroyParticle>().timeToDestroy = seconds;
		return Prefab(go);
	}

	static GameObject MainCamera()
	{
		GameObject go = Make("Main Camera", null, 0f, 0f, "MainCamera");
		go.transform.position = new Vector3(0f, 0f, -10f);
		// An orthographic size of 5 shows 10 world units from the bottom of the view to the top,
		// from y = -5 to y = 5 around the camera.
		go.AddComponent<Camera>().orthographicSize = 5f;
		return go;
	}

	// Every sound the game plays, on one AudioSource; the first SoundManager stays for the whole run.
	static void Sounds()
	{
		GameObject go = Make("SoundManager", null, 0f, 0f);
		go.AddComponent<AudioSource>();
		SoundManager sounds = go.AddComponent<SoundManager>();
		// GetFields() returns the public fields. Every AudioClip among them gets a clip named
		// after the field.
		foreach (FieldInfo field in typeof(SoundManager).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(sounds, new AudioClip { name = field.Name });
			}
		}
	}

	static void Loading()
	{
		// The loading image exists, but its renderer starts disabled.
		Draw(Make("loading_img", null, 0f, 0f)).enabled = false;
	}

	static void Clouds()
	{
		string[] names = { "chocolate_river", "cloud_background_randomize", "cloud_foreground", "cloud_background" };
		float[] heights = { -4.4f, 2f, -3f, 3.5f };
		float[] speeds = { -1.5f, -0.6f, -2.5f, -0.3f };
		// The layers are spread at x = 4·i - 6, so at -6, -2, 2 and 6, each with its own height
		// and speed.
		for (int i = 0; i < names.Length; i++)
		{
			GameObject go = Make(names[i], null, 4f * i - 6f, heights[i]);
			Draw(go);
			go.AddComponent<CloudBehaviour>().speed = speeds[i];
		}
	}

	static GameObject Music(string name, bool playing)
	{
		GameObject go = Make(name, null, 0f, 0f);
		// The source is enabled only for music that starts playing.
		go.AddComponent<AudioSource>().enabled = playing;
		return go;
	}

	// A button tapped through its 3D box (the tap's ray goes along z, so the box is deep).
	static TouchButton Button(string name, GameObject parent, float x, float y, float width = 1.6f, float height = 1f)
	{
		// The button is tagged "Button", with a collider 10 units deep on z and a Sprite named
		// after the button with "_changed" added.
		GameObject go = Make(name, parent, x, y, "Button");
		Draw(go);
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 10f);
		go.AddComponent<Animator>();
		TouchButton button = go.AddComponent<TouchButton>();
		button.changeSpriteButton = new Sprite { name = name + "_changed" };
		return button;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		GameObject go = Make(name, parent, x, y);
		// A Renderer is added first, then the TextMesh that holds the text. The text defaults to
		// the empty string.
		go.AddComponent<Renderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// At (x, y) in the world, or that far from the parent.
	static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		// Every object gets a tag, "Untagged" unless one is passed.
		go.tag = tag;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// z is always 0. Without a parent, the local position is the world position.
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static SpriteRenderer Draw(GameObject go)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// The sprite carries only the object's name.
		renderer.sprite = new Sprite { name = go.name };
		return renderer;
	}

	static Animator Animated(GameObject go)
	{
		Draw(go);
		// Draws the object and returns its new Animator.
		return go.AddComponent<Animator>();
	}

	static void Box(GameObject go, float width, float height)
	{
		// A 2D box collider of the given width and height.
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	static GameObject Hidden(GameObject go)
	{
		// Deactivates the object and returns it, so the call can wrap an expression.
		go.SetActive(false);
		return go;
	}

	static GameObject Prefab(GameObject root)
	{
		// Registers the root with Engine.MakePrefab and returns the same object for chaining.
		Engine.MakePrefab(root);
		return root;
	}

	#endregion
}
