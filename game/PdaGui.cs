using UnityEngine;


/// <summary>
/// class PdaGui
/// </summary>
public class PdaGui : MonoBehaviour
{

    public Material HeadLampGlow;

    public float LampGlow;


    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// On the GU.
    /// </summary>
    private void OnGUI()
    {
        // set the color of the headlamp

        this.HeadLampGlow.color = new Color(HeadLampGlow.color.r, HeadLampGlow.color.g, HeadLampGlow.color.b, LampGlow);
    }

}
