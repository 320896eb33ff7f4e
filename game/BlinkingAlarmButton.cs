/*
 * Makes this object's emission blink red while the first CameraDetector found in the scene has a
 * danger level above zero. Emission is set to black at the start of every frame, so it stays dark
 * when there is no detector or the danger is zero.
 */
using UnityEngine;

/// <summary>
/// Class BlinkingAlarmButton
/// </summary>
public class BlinkingAlarmButton : MonoBehaviour
{
    public float BlinkingTime = 0.5f;
    public Material HeadLampGlow;
    public float LampGlow;
    public Color notGlowingColor;
    public Color glowingColor;

    private CameraDetector detector;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        Object[] detectors = Object.FindSceneObjectsOfType(typeof(CameraDetector));
        if (detectors.Length > 0)
            this.detector = (CameraDetector)detectors[0];
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        this.renderer.material.SetColor("_Emission", Color.black);

        if (this.detector != null && this.detector.dangerLevel > 0)
        {
            // With BlinkingTime 0.5, a Time.time of 3.2 leaves 0.2 and shows red, while 3.7 leaves
            // 0.7 and shows black.
            if (Time.time % 1 <= BlinkingTime)
            {
                this.renderer.material.SetColor("_Emission", Color.red);
            }
            else
                this.renderer.material.SetColor("_Emission", Color.black);
        }
    }

    /// <summary>
    /// On the GU.
    /// </summary>
    private void OnGUI()
    {
    }
}
