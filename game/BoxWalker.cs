/*
 * Moves a CharacterController tank-style, turning from the Horizontal axis and walking along its
 * facing from the Vertical axis. IsMoving reports whether the player turned or walked this frame,
 * and other scripts read it for animation, footsteps and detection.
 */
using UnityEngine;

public class BoxWalker : MonoBehaviour
{
    public float turnSpeed = 90;
    public float moveSpeed = 5;
    public float gravity = 20;

    private float facingAngle = 0;
    private bool isMoving = false;
    public bool IsMoving { get { return isMoving; } private set { isMoving = value; } }

    private CharacterController controller;

    void Start()
    {
        transform.rotation = Quaternion.AngleAxis(facingAngle, Vector3.up);

        // Player walks solely using the character controller
        this.controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        var turnAxis = Input.GetAxis("Horizontal");

        var rotated = false;
        var shouldMove = false;

        // Axis values within 0.1 of zero count as no input, so small stick noise neither turns the
        // player nor sets IsMoving.
        if (Mathf.Abs(turnAxis) > 0.1f)
        {
            transform.Rotate(Vector3.up, turnAxis * turnSpeed * Time.deltaTime);
            rotated = true;
        }

        var moveAxis = Input.GetAxis("Vertical");
        var motion = Vector3.zero;

        if (Mathf.Abs(moveAxis) > 0.1f)
        {
            motion += transform.forward * moveAxis * moveSpeed * Time.deltaTime;
            shouldMove = true;
        }

        // Gravity is a fixed downward step of gravity * deltaTime each frame, not an accumulated
        // velocity, and it is applied even without input.
        motion.y -= gravity * Time.deltaTime;
        controller.Move(motion);

        // Make the player walk if they're currently walking OR turning
        IsMoving = rotated || shouldMove;
    }
}
