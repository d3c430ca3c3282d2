using UnityEngine;

/// <summary>
/// Camera-relative movement with smoothing, sprint and a respawn when falling.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    public Rigidbody rb;
    public Transform cameraTransform;

    public float moveSpeed = 6f; 
    public float sprintSpeed = 2f; // Sprint Modifier
    public float movementSmoothing = 0.1f; // Less is more
    private bool jumpPressed; // Have they jumped


    private float jumps = 2;

    private bool sprinting;

    private Vector3 currentVelocity;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        sprinting = Input.GetKey(KeyCode.LeftShift);

        // Movement Handling
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");

        // Calculate movement direction relative to the camera, on the ground plane whatever its pitch
        Vector3 forward = new Vector3(cameraTransform.forward.x, 0f, cameraTransform.forward.z).normalized;
        Vector3 movement = (cameraTransform.right * x) + (forward * z);

        // Normalize movement vector to prevent faster diagonal movement
        movement.Normalize();

        // Normalize and apply movement smoothly
        Vector3 targetVelocity = movement * moveSpeed;
        // Frame-based lerp, so acceleration feel depends on frame rate; 0.1 closes 10 percent of
        // the gap each frame.
        currentVelocity = Vector3.Lerp(currentVelocity, targetVelocity, movementSmoothing);
    }

    void FixedUpdate()
    {
        if (sprinting)
        {
            // sprintSpeed is a multiplier, so the default of 2 doubles speed from 6 to 12.
            rb.linearVelocity = new Vector3(currentVelocity.x*sprintSpeed, rb.linearVelocity.y, currentVelocity.z*sprintSpeed);
        }
        else
        {
            // Keeps the vertical speed so gravity and jumps are not overwritten.
            rb.linearVelocity = new Vector3(currentVelocity.x, rb.linearVelocity.y, currentVelocity.z);
        }

        // Falling below -10 resets the player to (0, 1, 0) and stops all motion.
        if (rb.transform.position.y < -10f)
        {
            rb.linearVelocity = Vector3.zero;
            rb.transform.position = new Vector3(0, 1, 0);
        }
    }

    /// <summary>
    /// This jump count is never read; the one that matters is in PlayerJump.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            jumps = 2;
        }
    }

}
