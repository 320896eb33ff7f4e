/*
 * Once the GamestateHandler on the main camera enters PlayerSpotted, waits TimeToWaitUntilReset
 * seconds and then reloads the current level.
 */
using UnityEngine;

public class GameOverUi : MonoBehaviour
{
    public GamestateHandler gsHandler;
    public float TimeToWaitUntilReset = 3f;
    float remainingTimeToWait;
    bool playerWasSpotted;
    bool firstTime = true;


    public AudioClip newGameSound;

    public void Start()
    {


    }

    void FirstTime()
    {

        this.gsHandler = Camera.main.GetComponent<GamestateHandler>();
    }

    void Update()
    {
        if (firstTime == true)
        {
            FirstTime();
            firstTime = false;
        }

        // The first spotted frame only arms the timer, and later frames count it down. The
        // countdown is clamped at zero so the equality test can succeed; with 3 seconds at 60
        // frames per second, the reload comes about 180 frames later.
        if (this.gsHandler.Gamestate() == GamestateHandler.GamestateEnum.PlayerSpotted)
        {
            if (playerWasSpotted)
            {
                remainingTimeToWait = Mathf.Max(0f, remainingTimeToWait - Time.deltaTime);
                if (remainingTimeToWait == 0f)
                {
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            else
            {
                playerWasSpotted = true;
                remainingTimeToWait = TimeToWaitUntilReset;
            }
        }

    }

    void PlayNewGameSound()
    {
        if (newGameSound != null)
            this.audio.PlayOneShot(newGameSound);
    }

}
