/*
 * Runs the in-level HUD by polling TouchButton.canDo flags every frame and acting on the shared
 * GameController state. Pressing the pause button or the Start input calls PauseGame, which saves
 * the running state in lastState, or PlayGame, which restores it. The mute, restart, menu and pad
 * buttons act only while paused. PlayerPrefs keys record which Level_1 tutorials were closed and
 * whether the touch pads are hidden, and Update reapplies pad visibility every frame. Each handled
 * button has its canDo reset to 0, so one press acts once.
 */
using UnityEngine;

public class HudController : MonoBehaviour {

    public MusicManager musicManager;

    /// <summary>
    /// Index 0 toggles pause; while paused, 1 mutes, 2 restarts, 3 returns to the menu and 4
    /// toggles the pads.
    /// </summary>
    public TouchButton[] hudButtons;
    /// <summary>
    /// The state PauseGame left, which PlayGame switches back to.
    /// </summary>
    public GameState lastState;
    public Animator pauseAnimator;
    public GameObject[] pads;
    bool isHided;

    public TouchButton[] buttonsCloseTutorials;
    public GameObject[] tutorials;

    public GameObject playerSpecialBar;

    /// <summary>
    /// True while audio is at its saved volume; the mute button flips it.
    /// </summary>
    bool isPlaying;
    float initialAudioVolume;
    string idScene;

    /// <summary>
    /// Losing focus pauses only the four playable states, so a game that is already paused, over or
    /// in a menu is left alone.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 || GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
            {
                PauseGame();
            }
        }
    }

    private void Start()
    {
        isPlaying = true;
        // Saved so that unmuting restores the volume the scene started with rather than full
        // volume.
        initialAudioVolume = AudioListener.volume;

        idScene = Application.loadedLevelName;

        if (idScene == "Level_1")
        {
            // GetInt returns 0 for a missing key, so on a first run tutorial 0 is shown.
            if (PlayerPrefs.GetInt("ShowTutorial_1") == 0)
            {
                tutorials[0].SetActive(true);
            }
            else
            {
                tutorials[0].SetActive(false);
            }

            // Tutorial 0 is also hidden once the second or third tutorial has been closed, even if
            // the first key is still 0.
            if (PlayerPrefs.GetInt("ShowTutorial_2") == 1)
            {
                tutorials[0].SetActive(false);
            }
            if (PlayerPrefs.GetInt("ShowTutorial_3") == 1)
            {
                tutorials[0].SetActive(false);
            }

            // With all four tutorials closed, the tutorial objects and the close-button components
            // are destroyed. Update reads a close button only while its key is 0, so it no longer
            // touches them.
            if (PlayerPrefs.GetInt("ShowTutorial_1") == 1 && PlayerPrefs.GetInt("ShowTutorial_2") == 1 && PlayerPrefs.GetInt("ShowTutorial_3") == 1 && PlayerPrefs.GetInt("ShowTutorial_4") == 1)
            {
                for (int i = 0; i < tutorials.Length; i++)
                {
                    if (tutorials[i] != null)
                    {
                        Destroy(tutorials[i]);
                    }                  
                }

                for (int i = 0; i < buttonsCloseTutorials.Length; i++)
                {
                    if (buttonsCloseTutorials[i] != null)
                    {
                        Destroy(buttonsCloseTutorials[i]);
                    }
                }
            }
        }
    }

    private void Update()
    {
        if (idScene == "Level_1")
        {
            // Each tutorial block closes its panel once, records the key as 1 so the panel is not
            // shown again, and returns the game to PLAY.
            if (PlayerPrefs.GetInt("ShowTutorial_1") == 0)
            {
                if (buttonsCloseTutorials[0].canDo == 1)
                {
                    FindObjectOfType<HudController>().tutorials[0].GetComponent<Animator>().Play("CloseTutorial");
                    PlayerPrefs.SetInt("ShowTutorial_1", 1);
                    GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
                    SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                    buttonsCloseTutorials[0].canDo = 0;
                }
            }

            if (PlayerPrefs.GetInt("ShowTutorial_2") == 0)
            {
                if (buttonsCloseTutorials[1].canDo == 1)
                {
                    FindObjectOfType<HudController>().tutorials[1].GetComponent<Animator>().Play("CloseTutorial");
                    PlayerPrefs.SetInt("ShowTutorial_2", 1);
                    GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
                    SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                    buttonsCloseTutorials[1].canDo = 0;
                }
            }

            if (PlayerPrefs.GetInt("ShowTutorial_3") == 0)
            {
                if (buttonsCloseTutorials[2].canDo == 1)
                {
                    FindObjectOfType<HudController>().tutorials[2].GetComponent<Animator>().Play("CloseTutorial");
                    PlayerPrefs.SetInt("ShowTutorial_3", 1);
                    GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
                    SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                    buttonsCloseTutorials[2].canDo = 0;
                }
            }
        }

        // During a level load the loading_img sprite is shown; otherwise the pause button is
        // hidden after a boss death or game over.
        if (Application.isLoadingLevel)
        {
            GameObject.Find("loading_img").GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_DEATH || GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
            {
                hudButtons[0].gameObject.SetActive(false);
            }
        }
        if (GameController.GameControllerProperties.GetCurrentGameState() != GameState.GAME_OVER)
        {
            playerSpecialBar.SetActive(true);
        }
        else
        {
            playerSpecialBar.SetActive(false);
        }
        // For example, a press while in BOSS_LEVEL_2 calls PauseGame, which stores BOSS_LEVEL_2.
        // The next press, now in PAUSE, calls PlayGame, which switches back to BOSS_LEVEL_2. In
        // any other state the press only plays the click.
        if (hudButtons[0].canDo == 1 || Input.GetButtonDown("Start"))
        {
            // The fourth tutorial appears on the first pause in Level_1, and PlayGame closes it.
            if (PlayerPrefs.GetInt("ShowTutorial_4") == 0 && idScene == "Level_1")
            {
                tutorials[3].SetActive(true);
            }
             
            if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY ||
                GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 ||
                GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 ||
                GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
            {
                PauseGame();
            }
            else if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PAUSE)
            {
                PlayGame();
            }
            SoundManager.PlaySound(SoundState.BUTTON_CLIC);
            hudButtons[0].canDo = 0;
        }

        if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PAUSE)
        {         
            if (hudButtons[1].canDo == 1)
            {
                // Muting sets the listener volume to 0; unmuting restores the value captured in
                // Start.
                if (isPlaying)
                {
                    AudioListener.volume = 0;
                    isPlaying = false;
                }
                else
                {
                    AudioListener.volume = initialAudioVolume;
                    isPlaying = true;
                }             
                SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                hudButtons[1].canDo = 0;
            }
           
            if (hudButtons[2].canDo == 1)
            {
                SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                // The hit count is cleared now, while Restart itself runs 0.3 seconds later
                // through Invoke; Restart also resets lives to 3 and reloads Level_1.
                PlayerPrefs.SetInt("CountHit", 0);
                Invoke("Restart", 0.3f);
                hudButtons[2].canDo = 0;
            }

            if (hudButtons[3].canDo == 1)
            {
                SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                Invoke("LoadSceneStartMenu", 0.3f);
                hudButtons[3].canDo = 0;
            }

            if (hudButtons[4].canDo == 1)
            {
                HideShowPad();
                SoundManager.PlaySound(SoundState.BUTTON_CLIC);
                hudButtons[4].canDo = 0;
            }
        }

        // Pad colors are rewritten every frame from the saved setting. Alpha 0 makes the pad
        // sprites transparent, a nonzero alpha shows them, and any other stored value leaves them
        // as they are.
        if (PlayerPrefs.GetInt("HidePads") == 1)
        {
            for (int i = 0; i < pads.Length; i++)
            {
              pads[i].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
            }
        }
        else if(PlayerPrefs.GetInt("HidePads") == 0)
        {
           for (int i = 0; i < pads.Length; i++)
           {
             pads[i].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
           }
        }
    }

    /// <summary>
    /// Flips HidePads between 0 and 1; a missing key reads as 0 and becomes 1. Update applies the
    /// change on the next frame.
    /// </summary>
    void HideShowPad()
    {
        if (PlayerPrefs.GetInt("HidePads") == 0)
        {
            PlayerPrefs.SetInt("HidePads", 1);    
        }
        else if (PlayerPrefs.GetInt("HidePads") == 1)
        {
            PlayerPrefs.SetInt("HidePads", 0);
        }
    }
    private void Restart()
    {
        GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
        PlayerPrefs.SetInt("CountLife", 3);
        Application.LoadLevel("Level_1");
    }
    private void LoadSceneStartMenu()
    {
        PlayerPrefs.SetInt("CountLife", 3);
        GameController.GameControllerProperties.SwitchGameState(GameState.START_MENU);
        Application.LoadLevel("Start_Menu");
    }

    private void PlayGame()
    {
        pauseAnimator.SetBool("CanPause", false);

        // Closing the fourth tutorial sets PLAY, but the lastState branches below can still switch
        // to a boss state. If lastState is none of the four, the state stays as it was: PAUSE,
        // unless this branch ran.
        if (PlayerPrefs.GetInt("ShowTutorial_4") == 0 && idScene == "Level_1")
        {
            tutorials[3].GetComponent<Animator>().Play("CloseTutorial");
            PlayerPrefs.SetInt("ShowTutorial_4", 1);
            GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
        }
        if (lastState == GameState.PLAY)
        {
            GameController.GameControllerProperties.SwitchGameState(GameState.PLAY);
        }
        else if (lastState == GameState.BOSS_LEVEL_1)
        {
            GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_1);
        }
        else if (lastState == GameState.BOSS_LEVEL_2)
        {
            GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_2);
        }
        else if (lastState == GameState.BOSS_LEVEL_3)
        {
            GameController.GameControllerProperties.SwitchGameState(GameState.BOSS_LEVEL_3);
        }
    }

    private void PauseGame()
    {
        // The current state must be read before switching to PAUSE; otherwise PlayGame would have
        // nothing to return to.
        lastState = GameController.GameControllerProperties.GetCurrentGameState();
        pauseAnimator.SetBool("CanPause", true);
        GameController.GameControllerProperties.SwitchGameState(GameState.PAUSE);
    }
}
