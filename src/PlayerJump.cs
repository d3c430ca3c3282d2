/*
 * Allows two jumps between landings. Update latches a Space press while jumps remain, FixedUpdate
 * spends one jump on an upward impulse, and touching a Ground-tagged collider restores the count.
 */
using System.Diagnostics.Tracing;
using UnityEngine;

public class PlayerJump : MonoBehaviour
{
    private bool jumpPressed;
    public Rigidbody rb;
    private float jumps = 2;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!jumpPressed)
        {

            // Jump check
            if (Input.GetKeyDown(KeyCode.Space) && jumps > 0)
            {
                jumpPressed = true;
                
            }
        }
    }

    void FixedUpdate()
    {
        // Jump Impulse:
        if (jumpPressed)
        {
            jumpPressed = false;
            jumps--;
            // Zeroing vertical speed first gives every jump the same lift even while falling; the
            // impulse of 6 changes velocity by 6 divided by the body's mass.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0, rb.linearVelocity.z);
            rb.AddForce(Vector3.up * 6, ForceMode.Impulse);
        }
        
        
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            jumps = 2;
        }
    }
}
