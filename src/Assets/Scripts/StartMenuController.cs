/*
 * Drives the start menu by polling each TouchButton's canDo flag every frame. It acts on a value
 * of 1 and then sets the flag back to 0, so each press acts once. Start hides the banner ad,
 * places the credits for the screen ratio, signs in through SocialAPI and resets the stored life
 * and hit counts. The credits and tutorial panels toggle between their own game states and
 * START_MENU, and the play button loads Level_1 after a short delay.
 */
using UnityEngine;
using System.Globalization;

public class StartMenuController : MonoBehaviour
{

		/// <summary>
		/// Indexes used: 0 play, 1 leaderboard, 2 Facebook login, 3 credits, 5 achievements, 6 open
		/// tutorial, 7 close tutorial, 8 external page.
		/// </summary>
		public TouchButton[] menuButtons;
		public Animator credits;
		public GameObject[] gameSounds;
		public Animator tutorialObjects;

		/// <summary>
		/// True while the credits are hidden; each handled press of button 3 flips it.
		/// </summary>
		bool
				canShowCredits = true;

		/// <summary>
		/// True while the tutorial panel is closed; buttons 6 and 7 flip it.
		/// </summary>
		bool
				canShowTutorial = true;

		void Start ()
		{
				AdMobController.AdMobControllerProperties.HideBanner ();

				AdjustScreenRatio ();

				// The silent sign-in is attempted before the interactive one.
				SocialAPI.SocialApiProperties.LogInSilentlyGPG ();
				SocialAPI.SocialApiProperties.LogInGPG ();

				PlayerPrefs.SetInt ("CountLife", 3);
				PlayerPrefs.SetInt ("CountHit", 0);
		}

		void Update ()
		{
				if (Application.isLoadingLevel) {
						GameObject.Find ("loading_img").GetComponent<SpriteRenderer> ().enabled = true;
				}

				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.START_MENU) {
						if (menuButtons [8].canDo == 1) {
								Application.OpenURL ("https://more-games.example/");

								SoundManager.PlaySound (SoundState.BUTTON_CLIC);

								menuButtons [8].canDo = 0;
						}
			
						if (menuButtons [0].canDo == 1 || Input.GetButtonDown ("Start")) {
								SoundManager.PlaySound (SoundState.BUTTON_CLIC);

								// LoadScene is invoked by name after 0.3 s, so renaming it breaks
								// the play button.
								Invoke ("LoadScene", 0.3f);
					
								menuButtons [0].canDo = 0;
						}

						if (menuButtons [1].canDo == 1) {
								SoundManager.PlaySound (SoundState.BUTTON_CLIC);

								SocialAPI.SocialApiProperties.ShowLeaderboard ();
								menuButtons [1].canDo = 0;
						}

						if (menuButtons [2].canDo == 1) {
								SoundManager.PlaySound (SoundState.BUTTON_CLIC);

								FacebookBehaviour.FacebookBehaviourProperties.FacebookLogin ();
								menuButtons [2].canDo = 0;
						}

						if (menuButtons [5].canDo == 1) {
								SoundManager.PlaySound (SoundState.BUTTON_CLIC);

								SocialAPI.SocialApiProperties.ShowAchievements ();
								menuButtons [5].canDo = 0;
						}
				}

				// Credits toggle from any state except TUTORIAL, so the same button opens them
				// from START_MENU and closes them from CREDITS.
				if (GameController.GameControllerProperties.GetCurrentGameState () != GameState.TUTORIAL && menuButtons [3].canDo == 1) {
						SoundManager.PlaySound (SoundState.BUTTON_CLIC);

						if (canShowCredits) {
								credits.SetBool ("CanShowCredits", true);
								canShowCredits = false;

								GameController.GameControllerProperties.SwitchGameState (GameState.CREDITS);
						} else if (!canShowCredits) {
								credits.SetBool ("CanShowCredits", false);
								canShowCredits = true;

								GameController.GameControllerProperties.SwitchGameState (GameState.START_MENU);
						}

						menuButtons [3].canDo = 0;
				}

				// Opening is allowed only from START_MENU, and closing below is allowed only from
				// TUTORIAL.
				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.START_MENU && menuButtons [6].canDo == 1) {
						SoundManager.PlaySound (SoundState.BUTTON_CLIC);

						if (canShowTutorial) {
								tutorialObjects.Play ("OpenTutorialMenu");

								GameController.GameControllerProperties.SwitchGameState (GameState.TUTORIAL);

								canShowTutorial = !canShowTutorial;
						}

						menuButtons [6].canDo = 0;
				}

				if (GameController.GameControllerProperties.GetCurrentGameState () == GameState.TUTORIAL && menuButtons [7].canDo == 1) {
						SoundManager.PlaySound (SoundState.BUTTON_CLIC);

						if (!canShowTutorial) {
								tutorialObjects.Play ("CloseTutorialMenu");

								GameController.GameControllerProperties.SwitchGameState (GameState.START_MENU);

								canShowTutorial = !canShowTutorial;
						}

						menuButtons [7].canDo = 0;
				}
		}

		void AdjustScreenRatio ()
		{
				// The ratio is rounded to one decimal with invariant culture, so the comparison
				// uses '.' in any locale. For example, 16:9 is 1.777… and gives "1.8", 5:3 is
				// 1.666… and gives "1.7", 16:10 gives "1.6" and 3:2 gives "1.5". Any other ratio
				// leaves the credits where they are.
				if (GameController.GameControllerProperties.GetCurrentAspectRatio ().ToString ("F1", CultureInfo.InvariantCulture) == "1.5") {
						credits.transform.position = new Vector2 (-0.5108597f, credits.transform.position.y);
				} else if (GameController.GameControllerProperties.GetCurrentAspectRatio ().ToString ("F1", CultureInfo.InvariantCulture) == "1.6") {
						credits.transform.position = new Vector2 (0f, credits.transform.position.y);
				} else if (GameController.GameControllerProperties.GetCurrentAspectRatio ().ToString ("F1", CultureInfo.InvariantCulture) == "1.7") {
						credits.transform.position = new Vector2 (0.5f, credits.transform.position.y);
				} else if (GameController.GameControllerProperties.GetCurrentAspectRatio ().ToString ("F1", CultureInfo.InvariantCulture) == "1.8") {
						credits.transform.position = new Vector2 (0.9257308f, credits.transform.position.y);
				}
		}

		void LoadScene ()
		{
				Application.LoadLevel ("Level_1");

				// GetInt returns 0 when the key is absent, so the tutorial state is chosen until
				// ShowTutorial_1 is stored as nonzero.
				if (PlayerPrefs.GetInt ("ShowTutorial_1") == 0) {
						GameController.GameControllerProperties.SwitchGameState (GameState.TUTORIAL);
				} else {
						GameController.GameControllerProperties.SwitchGameState (GameState.PLAY);
				}
		}
}
