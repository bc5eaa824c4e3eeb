/*
 * Drives the splash and start menus through Host, checking scene changes, GameState, animator
 * flags, calls recorded on PlayGamesPlatform and the console output. Each test starts from
 * Play.Start with nothing saved.
 */
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashToMenu()
	{
		Host game = Play.Start("Splash");
		// The splash must still show at 1.9 s and give way to Start_Menu by 2.1 s.
		game.Hold(1.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		game.Hold(0.2f);
		Assert.Equal("Start_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void StartAGame()
	{
		Host game = Play.Start("Start_Menu", tutorials: true);
		// (0, -1) is the play button. With the tutorials unseen, Level_1 opens in TUTORIAL with no
		// banner, the user signed in and 3 lives.
		game.Tap(0f, -1f);
		game.Hold(0.5f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(GameState.TUTORIAL, Play.State);
		Assert.False(Play.Banner.IsShown);
		Assert.True(Social.Active.localUser.authenticated);
		Assert.Equal(3, PlayerPrefs.GetInt("CountLife"));
	}

	[Fact]
	public void StartButtonPlaysOnceTheFirstTutorialIsSeen()
	{
		Host game = Play.Start("Start_Menu");
		// Play.Start marks the tutorials seen, so the Start key goes straight into play.
		game.Hold(0.5f, "Start");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(GameState.PLAY, Play.State);
	}

	[Fact]
	public void Credits()
	{
		CultureInfo device = CultureInfo.CurrentCulture;
		// The first frame runs under the de-DE culture, and the credits x position is checked
		// after it.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Host game = Play.Start("Start_Menu");
		Transform credits = GameObject.Find("credits").transform;
		game.Frames(1);
		CultureInfo.CurrentCulture = device;
		Assert.Equal(0.9257308f, credits.position.x);
		// (3, -4) opens the credits and later closes them. In between they scroll up more than 2.5
		// units in 3 s, and a downward drag pulls them back by over 0.5.
		game.Tap(3f, -4f);
		game.Frames(1);
		Assert.Equal(GameState.CREDITS, Play.State);
		Assert.True(credits.GetComponent<Animator>().GetBool("CanShowCredits"));

		float y = credits.position.y;
		game.Hold(3f);
		Assert.True(credits.position.y > y + 2.5f);
		y = credits.position.y;
		game.Drag(-3f, 1f, -3f, 0f, 0.5f);
		Assert.True(credits.position.y < y - 0.5f);

		game.Tap(3f, -4f);
		game.Frames(1);
		Assert.Equal(GameState.START_MENU, Play.State);
		Assert.False(credits.GetComponent<Animator>().GetBool("CanShowCredits"));
	}

	[Fact]
	public void TutorialMenu()
	{
		Host game = Play.Start("Start_Menu");
		SwipeTest swipe = Play.Find<SwipeTest>();
		Animator menu = swipe.GetComponent<Animator>();
		// (0, -2.5) opens the tutorial menu. A 4-unit swipe right in 0.2 s turns to page 1, the
		// left arrow goes back to 0, and (7, 3.5) closes the menu.
		game.Tap(0f, -2.5f);
		game.Frames(1);
		Assert.Equal(GameState.TUTORIAL, Play.State);
		Assert.Equal("OpenTutorialMenu", menu.lastPlayedState);

		game.Drag(-2f, 0f, 2f, 0f, 0.2f);
		Assert.Equal(1, swipe.idCombination);
		game.Hold(0.3f, "LeftArrow");
		game.Frames(1);
		Assert.Equal(0, swipe.idCombination);

		game.Tap(7f, 3.5f);
		game.Frames(1);
		Assert.Equal(GameState.START_MENU, Play.State);
		Assert.Equal("CloseTutorialMenu", menu.lastPlayedState);
	}

	[Fact]
	public void SlowOrShortTouchesTurnNoPage()
	{
		Host game = Play.Start("Start_Menu");
		SwipeTest swipe = Play.Find<SwipeTest>();
		game.Tap(0f, -2.5f);
		// A 4-unit swipe over a full second and a 0.3-unit swipe in 0.2 s both leave the page at
		// 0.
		game.Drag(-2f, 0f, 2f, 0f, 1f);
		game.Drag(0f, 0f, 0.3f, 0f, 0.2f);
		Assert.Equal(0, swipe.idCombination);
	}

	[Fact]
	public void LeaderboardAchievementsAndMoreGames()
	{
		Host game = Play.Start("Start_Menu");
		// The first two taps open the leaderboard and achievements, in that order; the third opens
		// the more-games link, seen in the output.
		game.Tap(-6f, -4f);
		game.Tap(-3f, -4f);
		game.Tap(6f, -4f);
		game.Frames(1);
		Assert.Equal(new[] { "Leaderboard", "Achievements" }, PlayGamesPlatform.Instance.OpenedScreens);
		Assert.Contains("OpenURL: https://more-games.example/", Play.Output);
	}
}
