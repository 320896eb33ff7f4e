/*
 * Tells the GamestateHandler on the main camera that the goal was reached, either when a BoxWalker
 * enters this trigger or when F12 is pressed.
 */
using UnityEngine;

public class ExitTrigger : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.F12))
		{
			var gs = Camera.main.GetComponent<GamestateHandler>();
			gs.GoalWasReached();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		var walker = other.GetComponent<BoxWalker>();
		if (walker != null)
		{
			var gs = Camera.main.GetComponent<GamestateHandler>();
			gs.GoalWasReached();
		}
	}
}
