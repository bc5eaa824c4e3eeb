/*
 * Holds the game's current GameState in one lazily created shared instance, starting in START_MENU
 * and logging the state at creation and on every switch.
 */
using UnityEngine;

public class GameController {

    public GameState currentGameState = GameState.START_MENU;

    #region Public Properties

    private static GameController gameControllerInstance = null;

    public static GameController GameControllerProperties
    {
        get
        {
            if (gameControllerInstance == null)
            {
                gameControllerInstance = new GameController();
            }

            return gameControllerInstance;
        }
    }

    #endregion

    private GameController()
    {
        Debug.Log(currentGameState);
    }

    /// <summary>
    /// No transition is checked, so any state may follow any other.
    /// </summary>
    public void SwitchGameState(GameState newGameState)
    {
        currentGameState = newGameState;

        Debug.Log(currentGameState);
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public float GetCurrentAspectRatio()
    {
        // Camera.main.aspect is width divided by height.
        return Camera.main.aspect;
    }
}
