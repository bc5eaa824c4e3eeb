// The host that plays Unity's part: runs the frames at 1/60 s, feeds the input, plays the animation clips' events and tells the status.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Host
{
	const float Frame = 1f / 60f;

	// The clips that end in an event: the method sent to the animator's object, and the clip's length in seconds.
	static readonly Dictionary<string, (string method, float length)> Events = new Dictionary<string, (string, float)>
	{
		{ "BossComeInLevel_1", ("ChangeStateBossComeIn", 3f) },
		{ "Boss_1SwitchWeapon", ("ChangeStateBossLevel_1", 2f) },
		{ "Boss_2SwitchWeapon", ("ChangeStateBossLevel_2", 2f) },
		{ "SwitchBigRightWeapon", ("ChangeStateBossLevel_3_1", 2f) },
		{ "SwitchBigUpWeapon", ("ChangeStateBossLevel_3_2", 2f) },
		{ "BossDeadthLevel_1", ("ChangeStateGameOver", 2.5f) },
		{ "BossDeadthLevel_2", ("ChangeStateGameOver", 2.5f) },
		{ "BossDeadthLevel_3", ("ChangeStateGameOver", 2.5f) }
	};

	// The player's special shot: its clip releases the bullet at once and calls TestEvent.Active at its end.
	const float SpecialShotLength = 1f;

	class Clip
	{
		public int playCount;
		public string state;
		public float time;
		public Vector3 from;
	}

	readonly Dictionary<Animator, Clip> clips = new Dictionary<Animator, Clip>(ReferenceEqualityComparer.Instance);
	string scene;
	bool specialShot;
	float specialShotTime;

	Host()
	{
	}

	// Starts the game at the scene named, in the state that the menu (or the splash) would have left.
	public static Host Start(string scene)
	{
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		if (scene.StartsWith("Level_"))
		{
			PlayerPrefs.SetInt("CountLife", 3);
			PlayerPrefs.SetInt("CountHit", 0);
			GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
		}
		else
		{
			GameController.GameControllerProperties.SwitchGameState(GameState.START_MENU);
		}
		Engine.LoadScene(scene);
		return new Host();
	}

	#region Input

	// Holds the keys (KeyCode names) and buttons (such as Start) named, for that many seconds.
	public void Hold(float seconds, params string[] names)
	{
		List<KeyCode> keys = new List<KeyCode>();
		List<string> buttons = new List<string>();
		foreach (string name in names)
		{
			if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out KeyCode key))
			{
				keys.Add(key);
			}
			else
			{
				buttons.Add(name);
			}
		}
		Input.SetHeld(keys, buttons);
		Run(FrameCount(seconds));
		Input.SetHeld(new KeyCode[0], new string[0]);
	}

	// Touches the world point for one frame.
	public void Tap(float x, float y)
	{
		Input.SetTouches(new Touch { fingerId = 0, position = ScreenPoint(x, y), phase = TouchPhase.Began });
		Run(1);
		Input.SetTouches();
	}

	// A touch that begins at the first point, moves to the second over the time and ends there.
	public void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		int frames = Math.Max(2, FrameCount(seconds));
		Vector2 from = ScreenPoint(x1, y1), to = ScreenPoint(x2, y2), last = from;
		for (int i = 0; i < frames; i++)
		{
			Vector2 at = from + (to - from) * (i / (float)(frames - 1));
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved;
			Input.SetTouches(new Touch { fingerId = 0, position = at, deltaPosition = at - last, phase = phase });
			last = at;
			Run(1);
		}
		Input.SetTouches();
	}

	// Lets frames pass with nothing held.
	public void Frames(int count)
	{
		Input.SetHeld(new KeyCode[0], new string[0]);
		Input.SetTouches();
		Run(count);
	}

	// One line of input: "SECONDS [NAME ...]", "tap X Y" or "touch X1 Y1 X2 Y2 SECONDS"; then the status.
	public void Execute(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			if (words[0] == "tap")
			{
				Tap(Number(words[1]), Number(words[2]));
			}
			else if (words[0] == "touch")
			{
				Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), Number(words[5]));
			}
			else
			{
				Hold(Number(words[0]), words[1..]);
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Cannot read the line: " + line.Trim());
			return;
		}
		Console.WriteLine(Status());
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static int FrameCount(float seconds)
	{
		return (int)Math.Round(seconds / Frame);
	}

	static Vector2 ScreenPoint(float x, float y)
	{
		return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
	}

	#endregion

	// Scene, game state, score, lives, chocolate eggs and enemies alive.
	public string Status()
	{
		ScoreCounter counter = UnityEngine.Object.FindObjectOfType<ScoreCounter>();
		return string.Format("[{0}] {1} score={2} lives={3} eggs={4} enemies={5}",
			Application.loadedLevelName,
			GameController.GameControllerProperties.GetCurrentGameState(),
			counter ? counter.score : 0,
			PlayerPrefs.GetInt("CountLife"),
			counter ? counter.countChocolateEggs : 0,
			UnityEngine.Object.FindObjectsOfType<EnemyBehaviourBase>().Length);
	}

	#region Frames and clips

	void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Step(Frame);
			if (scene != Application.loadedLevelName)
			{
				scene = Application.loadedLevelName;
				clips.Clear();
				specialShot = false;
			}
			PlayClips();
			PlaySpecialShot();
		}
	}

	// A clip starts when a script plays it (the same one played again while it runs goes on, as Unity's Play does),
	// runs while its animator is enabled, and at its end sends its event.
	void PlayClips()
	{
		foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
		{
			if (!clips.TryGetValue(animator, out Clip clip))
			{
				clip = new Clip();
				clips[animator] = clip;
			}
			if (animator.playCount != clip.playCount)
			{
				clip.playCount = animator.playCount;
				if (clip.state != animator.lastPlayedState)
				{
					clip.state = animator.lastPlayedState;
					clip.time = 0f;
					clip.from = animator.transform.position;
				}
			}
			if (clip.state == null || !animator.enabled || !Events.TryGetValue(clip.state, out var end))
			{
				continue;
			}
			clip.time += Frame;
			if (clip.state == "BossComeInLevel_1")
			{
				// The boss comes up from below the screen to its place in the fight.
				animator.transform.position = Vector3.Lerp(clip.from, FightPosition(animator.gameObject), clip.time / end.length);
			}
			if (clip.time >= end.length - 1e-4f)
			{
				clip.state = null;
				animator.gameObject.SendMessage(end.method);
			}
		}
	}

	static Vector3 FightPosition(GameObject boss)
	{
		dynamic fight = boss.GetComponent<BossBehaviourBase>();
		Transform[] ways = fight.rightWayPoints;
		return ways[1].position;
	}

	// The player's clip for its special shot plays while its Animator's CanSpecialShot is on.
	void PlaySpecialShot()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Animator animator = player ? player.GetComponent<Animator>() : null;
		bool on = animator && animator.GetBool("CanSpecialShot");
		if (on && !specialShot && Scenes.SpecialShot)
		{
			specialShotTime = 0f;
			Transform at = player.GetComponent<PlayerBehaviour>().bulletPosition[0];
			UnityEngine.Object.Instantiate(Scenes.SpecialShot, at.position, Quaternion.identity);
		}
		specialShot = on;
		if (on)
		{
			specialShotTime += Frame;
			TestEvent clipEvent = UnityEngine.Object.FindObjectOfType<TestEvent>();
			if (specialShotTime >= SpecialShotLength - 1e-4f && clipEvent)
			{
				clipEvent.gameObject.SendMessage("Active");
			}
		}
	}

	#endregion
}
