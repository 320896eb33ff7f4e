/*
 * Filters each rendered frame through the inherited material, also outside play mode in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Edge Detection")]
public class EdgeDetectEffect : ImageEffectBase
{
	public float threshold = 0.2f;
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Sends the threshold squared, so 0.2 becomes 0.04.
		material.SetFloat ("_Treshold", threshold * threshold);
		Graphics.Blit (source, destination, material);
	}
}
