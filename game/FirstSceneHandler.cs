using UnityEngine;

/// <summary>
/// Title screen: a click or any key fades to black, then loads the next scene in build order.
/// </summary>
public class FirstSceneHandler : MonoBehaviour
{
	public Texture2D ShowThisThing;
	public Texture2D BlackTextureUseForFading;
	bool fadeNow = false;
	float alphaFadeValue = 0.0f;

	void Start()
	{
	}


	void OnGUI()
	{
		// Screen-covering button so any click starts the fade.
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

			// At 60 frames per second alpha passes 0.9 after about 4.5 seconds.
			if (alphaFadeValue > .9f)
			{
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
	}
}
