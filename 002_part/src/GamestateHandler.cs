using UnityEngine;
public class GamestateHandler : MonoBehaviour {

	public enum GamestateEnum {
        Paused, JustStarted, PlayerSpotted, PlayerAlive, PlayerWon
    }

	private GamestateEnum gameState;

	private float remainingSecondsForIntro;

	public bool MenuShown = true;
	public float secondsForIntro = 2;


	public GameObject MonkeyBox;
	private Vector3 boxPosition;
	private Quaternion boxRotation;


	private bool playerSpotted = false;
	private bool playerReachedGoal = false;

	public GamestateEnum Gamestate() {
		return gameState;
	}

	public void CameraSpottedPlayer() {
		playerSpotted = true;
	}

	public void GoalWasReached() {
		playerReachedGoal = true;
	}

	// Use this for initialization
	void Start () {
		// Starting pose, restored by every StartGame.
		boxPosition = MonkeyBox.transform.position;
		boxRotation = MonkeyBox.transform.rotation;
		StartGame();
	}

	// Update is called once per frame
	void Update () {

		switch(gameState) {
			case GamestateEnum.JustStarted:
				// Events reported during the countdown are discarded; only play afterwards counts.
				playerSpotted = false;
				playerReachedGoal = false;
				remainingSecondsForIntro = Mathf.Max(0, remainingSecondsForIntro - Time.deltaTime);
				// Clamped at zero, so equality holds exactly; a zero or negative intro ends on the
				// first frame.
				if (remainingSecondsForIntro == 0) {
					gameState = GamestateEnum.PlayerAlive;
				}
				break;
			case GamestateEnum.PlayerAlive:
				// Being spotted wins over pausing and reaching the goal in the same frame.
				if (playerSpotted) {
					gameState = GamestateEnum.PlayerSpotted;
					playerSpotted = false;
				} else if (MenuShown) {
					gameState = GamestateEnum.Paused;
				} else if (playerReachedGoal) {
					playerReachedGoal = false;
					gameState = GamestateEnum.PlayerWon;
				}
				break;
			case GamestateEnum.Paused:
				if (!MenuShown) {
					gameState = GamestateEnum.PlayerAlive;
				}
				break;
			// PlayerWon and PlayerSpotted stay until StartGame is called.
			case GamestateEnum.PlayerWon:
				break;
		}

	}

	public void StartGame() {
		MonkeyBox.transform.position = boxPosition;
		MonkeyBox.transform.rotation = boxRotation;
		gameState = GamestateEnum.JustStarted;
		remainingSecondsForIntro = secondsForIntro;
		MenuShown = false;
	}
}
