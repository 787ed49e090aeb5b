using UnityEngine;
public class MovementController : MonoBehaviour
{
    // CONSTANTS
    private const float inputThreshold = .2f;
    private const float groundDrag = 5f;
    /// <summary>
    /// Adds a small push along the current velocity direction; a zero velocity normalizes to zero,
    /// so a standing jump goes straight up.
    /// </summary>
    private const float directionalJumpFactor = .7f;
    /// <summary>
    /// With the default offset of .7 the ray finds ground between .7 and 1.2 units below the pivot.
    /// </summary>
    private const float groundedDistance = .5f;

    // An event to publish the Jump function within the component
    public JumpDelegate onJump;

    // PUBLIC FIELDS
    // The target to apply movement to
    public Rigidbody target;
    // Movement speed
    public float speed = 1;
    /// <summary>
    /// A speed of 1 with a downscale of 2 gives .5 when not moving mostly forward.
    /// </summary>
    public float walkSpeedDownscale = 2f;
    // Turn speed
    public float turnSpeed = 2;
    //Jump speed
    public float jumpSpeed = 10;
    // Layers to check for grounding
    public LayerMask groundLayers = -1;
    // Offset for ground level detection
    public float groundedCheckOffset = .7f;

    // PROPERTIES
    // A read-only check for whether the target is "grounded" (as defined by our logic, not Unity's)
    public bool Grounded { get { return grounded; } }
    // A simple, combined input getter that supersides the Input system
    public static Vector2 LeftStick { get { 
        if (Application.platform == RuntimePlatform.Android) {
            return XperiaInput.LeftStick;
        }
        return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
    } }

    public static Vector2 RightStick {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return XperiaInput.RightStick;
            }
            return new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }
    }

    //HELP function to determine the button that should be associated with jump
    public string JumpKey {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return "joystick button 2";
            }
            return "space";
        }
    }

    private void Reset()
    {
        // Reset runs in the editor, so the Rigidbody on this object is filled in when the
        // component is added.
        Setup();
    }

    private void Setup()
    {
        if (target == null)
        {
            target = GetComponent<Rigidbody>();
        }
    }

    private void Start()
    {
        Setup();
        if (target == null)
        {
            Debug.LogError("No target assigned. Please correct and restart.", this);
            // Disabling stops Update and FixedUpdate from running with a null target.
            enabled = false;
            return;
        }
        // Physics can no longer tip the body; turning comes only from RotateAround in Update.
        target.freezeRotation = true;
    }

    void Update()
    {
        // Key presses last one frame, so the jump is read here and applied at the next physics step.
        if (Input.GetKeyDown(JumpKey)) jumpPressed = true;
        // Rotate the target around the up vector if necessary, quits if the input value fails damping
        float turnRotation = RightStick.x;
        if (Mathf.Abs(turnRotation) < inputThreshold)
        {
            return;
        }
        target.transform.RotateAround(target.transform.up, turnRotation * turnSpeed * Time.deltaTime);
    }

    private bool grounded;
    private bool jumpPressed;

    // Apply movement in the FixedUpdate method due to physics use
    void FixedUpdate() {
        // GROUNDING CHECK
        // There are a number of ways you can go about grounding, but the most common is a simple downward raycast.
        // Grounding check happens every time, so a jump can be interrupted before it fully applies force.
        grounded = Physics.Raycast(target.transform.position + (target.transform.up * -groundedCheckOffset), target.transform.up * -1, groundedDistance, groundLayers);
        bool jump = jumpPressed;
        // The press is consumed every physics step, so a press made while airborne is dropped, not
        // buffered.
        jumpPressed = false;

        // Check to see if the object is on the ground
        if (grounded)
        {
            // Impulses are added every step on the ground, so this drag is what limits top speed.
            target.drag = groundDrag;

            if (jump) {
                target.AddForce(jumpSpeed * target.transform.up + directionalJumpFactor * target.velocity.normalized, ForceMode.Impulse);
                if (this.onJump != null) // if anything is listening for the event,
                    this.onJump(); // fire it.
            } else {
                // If the object is grounded, go ahead and find our desired direction
                Vector3 worldDirection = (LeftStick.y * target.transform.forward) + (LeftStick.x * target.transform.right);

                // Pick the speed, reduced when not moving forward
                float actualSpeed = Vector3.Angle(worldDirection, target.transform.forward) > 30 ? speed / walkSpeedDownscale : speed;

                // Check to see if we are supposed to be moving
                if (worldDirection.magnitude > inputThreshold)
                {
                    target.AddForce(worldDirection.normalized * actualSpeed, ForceMode.Impulse);
                }
                else
                {
                    // If not, zero out the velocity so we won't slide around
                    target.velocity = new Vector3(0, target.velocity.y, 0);
                    return;
                }
            }
        }
        else
        {
            // Optionally add modifiers for airborne logic here. You could apply more drag, etc.
            target.drag = 0;
        }
    }
}
