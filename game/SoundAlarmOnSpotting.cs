/*
 * Stops this object's AudioSource while the game is in JustStarted. Otherwise it starts the sound
 * whenever the CameraDetector on the same object has reached its alarm level and nothing is
 * already playing.
 */
using UnityEngine;

public class SoundAlarmOnSpotting : MonoBehaviour {
	public GamestateHandler gameState;
	CameraDetector detector;

	// Use this for initialization
	void Start () {
		detector = GetComponent<CameraDetector>();
    }
    
    void Update () {
        if (gameState != null && gameState.Gamestate() == GamestateHandler.GamestateEnum.JustStarted)
        {
            this.audio.Stop();
        }
        else if (detector != null && !audio.isPlaying && detector.dangerLevel >= detector.alarmDangerLevel) {
            audio.Play();
        }
    }
}
