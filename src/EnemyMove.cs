using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Steers the NavMeshAgent toward the player every frame.
/// </summary>
public class EnemyMove : MonoBehaviour
{
    public Rigidbody player;
    NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to the object tagged Player when no reference is set in the Inspector.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        }

        agent = GetComponent<NavMeshAgent>();
        
    }

    // Update is called once per frame
    void Update()
    {
        agent.destination = player.transform.position;
    }
}
