/*
 * Turns mouse motion into accumulated yaw and clamped pitch each frame. LateUpdate then moves the
 * assigned camera onto this object's position and applies that rotation, so the camera follows
 * only after the frame's movement has run.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    public Transform cameraTransform;
    public float mouseSensitivity = 100f;
    public float verticalClampD = 65f;
    public float verticalClampU = 80f;
    private float verticalRotation;
    private float horizontalRotation;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxisRaw("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxisRaw("Mouse Y") * mouseSensitivity * Time.deltaTime;

        verticalRotation -= mouseY;
        // Negative pitch looks up, so with the defaults the view can tilt 65 degrees up and 80
        // degrees down.
        verticalRotation = Mathf.Clamp(verticalRotation, -verticalClampD, verticalClampU);
        horizontalRotation += mouseX;


    }

    void LateUpdate()
    {
        cameraTransform.position = transform.position;
        cameraTransform.localRotation = Quaternion.Euler(verticalRotation, horizontalRotation, 0f);
    }

    private void FixedUpdate()
    {
        
    }
}
