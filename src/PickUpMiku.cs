/*
 * Lets the player carry one assigned object. Pressing the key while looking at it hides its
 * skinned meshes, turns off its gravity and parks it 10 units below this object every frame.
 * Pressing again tries to set it down in front of the camera. The pickedUp flag picks which branch
 * runs, and the indicator shows while the object is carried.
 */
using UnityEngine;

public class PickUpMiku : MonoBehaviour
{
    public string keyBind;
    public Camera camera;
    public GameObject pickUp;

    public GameObject pickUpIndicator;

    private KeyCode _keyBind;

    Rigidbody pickUpRigidBody;
    private bool pickedUp;
    // Start is called before the first frame update
    void Start()
    {
        pickUpIndicator.SetActive(false);
        // keyBind must be a KeyCode member name; any other value falls back to E.
        if (!System.Enum.TryParse(keyBind, out _keyBind))
        {
            _keyBind = KeyCode.E;
        }
        if (pickUp != null)
        {
            pickUpRigidBody = pickUp.GetComponent<Rigidbody>();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(_keyBind) && pickedUp)
        {
            Debug.Log("Put down");
            float x = camera.transform.forward.x;
            float z = camera.transform.forward.z;
            Vector3 ncForward = new Vector3(x, 0f, z).normalized;
            // Put down logic
            // Teleport in front of the camera
            for (int i = 0; i < 5; i++)
            {
                // Each try moves one step further along the flat view direction; looking along +Z,
                // the spots run from 2 to 6 units ahead and 0.5 below the camera. A spot is used
                // only when a sphere of radius 0.1 there touches nothing, and if all five are
                // blocked the object stays carried.
                Vector3 movTo = camera.transform.position + new Vector3(i * x, -0.5f, i * z) + ncForward*2;
                if (!Physics.CheckSphere(movTo, 0.1f))
                {
                    if (pickUp != null)
                    {
                        if (pickUpRigidBody != null)
                        {
                            pickUpRigidBody.useGravity = true;
                        }
                        pickedUp = false;
                        ChangeMeshRenderer(true);
                        pickUp.transform.position = movTo;
                        pickUpIndicator.SetActive(false);
                    }
                    break;
                }
                else
                {
                    if (i == 4) Debug.Log("Reached Max Tries");
                }
   
            }

            
        }
        else if (Input.GetKeyDown(_keyBind) && !pickedUp)
        {
            Debug.Log("Picked up");
            // CHECK IF OBJECT IS IN RANGE
            RaycastHit hit;
            // The ray has no length limit, so the object is taken whenever it is the first
            // collider along the view.
            if (Physics.Raycast(camera.transform.position, camera.transform.forward, out hit))
            {
                if (hit.transform.gameObject == pickUp)
                {
                    if (pickUpRigidBody != null)
                    {
                        pickUpRigidBody.useGravity = false;
                    }

                    pickedUp = true;
                    ChangeMeshRenderer(false);
                    pickUp.transform.position = new Vector3(transform.position.x, transform.position.y - 10, transform.position.z);
                    pickUpIndicator.SetActive(true);
                } 
            }
      
            // Pick up logic
            // Teleport below player


        }
        else if (pickedUp)
        {
            // Repeating this every frame keeps the hidden object under the player as the player
            // moves.
            pickUp.transform.position = new Vector3(transform.position.x, transform.position.y - 10, transform.position.z);
        }
    }

    private void ChangeMeshRenderer(bool value)
    {
        SkinnedMeshRenderer[] renderers;
        renderers = pickUp.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer r in renderers)
        {
            r.enabled = value;
        }
    }
}
