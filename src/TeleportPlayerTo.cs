using UnityEngine;

/// <summary>
/// Moves the player to the teleportTo object when the player touches this.
/// </summary>
public class TeleportPlayerTo : MonoBehaviour
{
    public GameObject teleportTo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.transform.position = teleportTo.transform.position;
        }
    }

}
