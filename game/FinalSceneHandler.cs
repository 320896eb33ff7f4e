using UnityEngine;

/// <summary>
/// Ending screen: fades in from black, then any key or click fades out and reloads the first scene.
/// </summary>
public class FinalSceneHandler : MonoBehaviour
{
	public Texture2D ShowThisThing;
	public Texture2D BlackTextureUseForFading;
	bool levelFadedIn = false;
	bool fadeNow = false;
	/// <summary>
	/// Starts at 0 so the first frame draws no overlay.
	/// </summary>
	float alphaFadeValue = 0.0f;

	void OnGUI()
	{
		// Button is 5 pixels larger than the screen on each side so a click anywhere hits it.
		var bounds = new Rect(-5, -5, Screen.width + 10, Screen.height + 10);
		if (GUI.Button(bounds, ShowThisThing) || Input.anyKeyDown)
		{
			fadeNow = true;
		}

		if (fadeNow)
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

			if (alphaFadeValue > .9f)
			{
				// wir haben 2 levels und da das zweite level ein standbild ist, brauchen wir das erste level
				Application.LoadLevel(0);
			}
		}

		// Runs in the same frames as the fade-out above; while both are active the two steps
		// cancel and alpha does not change.
		if (!levelFadedIn)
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

			// Below 0.1 the fade-in ends, so alpha stays at that value for the first fade-out
			// frames.
			if (alphaFadeValue < .1f)
			{
				levelFadedIn = true;
			}
		}
	}
}
