using UnityEngine;

/// <summary>
/// Game state machine on the main camera; other scripts set its flags and it applies them once per
/// frame in Update.
/// </summary>
public class GamestateHandler : MonoBehaviour
{
    public enum GamestateEnum
    {
        Paused,             // just for the menu
        JustStarted,        // game just started
        PlayerSpotted,      // player got spotted
        PlayerAlive,        // player is still alive
        PlayerWon,          // player reached the goal
        GameEnteringNewLevel// game is initialising the new level
    }

    /// <summary>
    /// State to return to when the menu is closed.
    /// </summary>
    GamestateEnum gameStateBeforePause;

    GamestateEnum gameState;
    public GamestateEnum Gamestate()
    { 
        return gameState;
    }

    public bool MenuShown;
    public float secondsForIntro = 2f;
    float remainingSecondsForIntro;

    bool playerSpotted;
    bool playerReachedGoal;

    /// <summary>
    /// The monkey box- really useful in our situation...
    /// </summary>
    public GameObject MonkeyBox;

    /// <summary>
    /// position des monkeybox´
    /// </summary>
    Vector3 boxPosition;
    Quaternion boxRotation;

    public Texture2D BlackTextureUseForFading;
    float alphaFadeValue = 1.0f;


    public void CameraSpottedPlayer()
    {
        playerSpotted = true;
    }

    public void GoalWasReached()
    {
        this.playerReachedGoal = true;
    }

    void Start()
    {
        // Box position and rotation are recorded here at level start.
        this.boxPosition = this.MonkeyBox.transform.position;
        this.boxRotation = this.MonkeyBox.transform.rotation;
        this.remainingSecondsForIntro = this.secondsForIntro;
        // Each level starts paused, and closing the menu resumes into JustStarted, which runs the
        // intro.
        this.gameState = GamestateHandler.GamestateEnum.Paused;
        this.gameStateBeforePause = GamestateHandler.GamestateEnum.JustStarted;
    }

    void Update()
    {
        //poll for input here instead of OnGui, because otherwise we might get weird menu effects depending on framerate
        if (Input.GetKeyDown(KeyCode.Escape) && gameState != GamestateEnum.Paused)
        {
            MenuShown = true;
            gameStateBeforePause = gameState;
            gameState = GamestateEnum.Paused;
            // Return so no other state change happens in the frame that pauses.
            return;
        }

        switch (gameState)
        {
            case GamestateEnum.JustStarted:
                // Spots and goals reported during the intro are discarded.
                playerSpotted = false;
                playerReachedGoal = false;

                remainingSecondsForIntro = Mathf.Max(0, remainingSecondsForIntro - Time.deltaTime);

                // With secondsForIntro 2, play starts after two seconds of unpaused time.
                if (remainingSecondsForIntro == 0)
                {
                    this.gameState = GamestateEnum.PlayerAlive;
                }

                break;

            case GamestateEnum.PlayerAlive:
                // Spotting beats the menu and the goal; a goal reported the same frame stays
                // pending.
                if (playerSpotted)
                {
                    gameState = GamestateEnum.PlayerSpotted;
                    playerSpotted = false;
                }
                else if (MenuShown)
                {
                    gameState = GamestateEnum.Paused;
                }
                else if (playerReachedGoal)
                {
                    playerReachedGoal = false;
                    gameState = GamestateEnum.PlayerWon;
                }
                break;

            case GamestateEnum.PlayerWon:
                ProceedToNextLevel();
                break;

            case GamestateEnum.Paused:
                if (!MenuShown)
                {
                    gameState = gameStateBeforePause;                    
                }
                break;

            // naechster level
            case GamestateEnum.GameEnteringNewLevel:
                // After the last level in the build order, play wraps to scene 0.
                if (Application.loadedLevel == Application.levelCount - 1)
                {
                    // hier starten wir wieder am ersten level.
                    Application.LoadLevel(0);
                }
                else
                {
                    Application.LoadLevel(Application.loadedLevel + 1);
                    break;
                }
                break;
        }
    }

    void OnGUI()
    {
        if (gameState == GamestateEnum.JustStarted)
        {
            //Update the alphavalue so it's alpha will be lerped to 1.0f within 5 sec.
            alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / 5f);

            //Create a color with the same RGB values as our black texture and with the alpha value
            //calculated above.
            Color newColor = new Color(1f, 1f, 1f, alphaFadeValue);

            //Set the GUI color to our new color value.
            GUI.color = newColor;

            //Create the bounds for our GUI element (in this case, the element will scale with the screen resolution)
            Rect blackRect = new Rect(0, 0, Screen.width, Screen.height);

            //Draw the black box at the specified bounds with the color changes we made above.
            GUI.DrawTexture(blackRect, BlackTextureUseForFading);
        }
        else if (gameState == GamestateEnum.GameEnteringNewLevel)
        {
            //Update the alphavalue so it's alpha will be lerped to 1.0f within 5 sec.
            alphaFadeValue += Mathf.Clamp01(Time.deltaTime / 5f);

            //Create a color with the same RGB values as our black texture and with the alpha value
            //calculated above.
            Color newColor = new Color(1f, 1f, 1f, alphaFadeValue);

            //Set the GUI color to our new color value.
            GUI.color = newColor;

            //Create the bounds for our GUI element (in this case, the element will scale with the screen resolution)
            Rect blackRect = new Rect(0, 0, Screen.width, Screen.height);

            //Draw the black box at the specified bounds with the color changes we made above.
            GUI.DrawTexture(blackRect, BlackTextureUseForFading);
        }
    }

    public void StartGame()
    {
        // Restarts by reloading the current scene, which resets every state.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ProceedToNextLevel()
    {
        // The next Update loads the following level or wraps to the first.
        this.gameState = GamestateEnum.GameEnteringNewLevel;
    }
}
