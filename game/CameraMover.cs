using UnityEngine;

/// <summary>
/// Class CameraMover
/// </summary>
public class CameraMover : MonoBehaviour
{
    /// <summary>
    /// start angle of the camera rotation
    /// </summary>
    float start_angle;

    /// <summary>
    /// Offset from start_angle, kept between 0 and roughly travelDistance_angle.
    /// </summary>
    float current_angle;

    /// <summary>
    /// angle which defines the total rotation range
    /// </summary>
    public float travelDistance_angle = 90;

    /// <summary>
    /// rotation speed
    /// </summary>
    public float Rotation_speed = 10.0f;

    /// <summary>
    /// flag which controls the rotation direction
    /// </summary>
    bool increase = true;


    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        current_angle = 0;
        // The sweep is measured from the yaw the camera has at startup, so the scene's placement
        // sets one end of the arc.
        start_angle = this.transform.rotation.eulerAngles.y;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // determine the direction
        if (increase)
        {
            current_angle += this.Rotation_speed * Time.deltaTime;
            // Direction flips only after the limit is passed, so the angle can overshoot by one
            // frame's step.
            if (current_angle > travelDistance_angle)
                increase = false;
        }
        else
        {
            current_angle -= this.Rotation_speed * Time.deltaTime;
            if (current_angle <= 0)
                increase = true;
        }


        // Only the yaw is rebuilt; any pitch or roll set in the scene is overwritten each frame.
        this.transform.rotation = Quaternion.AngleAxis(start_angle + this.current_angle, Vector3.up);
    }
}
