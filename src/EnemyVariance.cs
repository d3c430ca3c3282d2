using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Gives each spawned enemy a random speed and acceleration.
/// </summary>
public class EnemyVariance : MonoBehaviour
{
    public float max = 12f;
    public float min = 1f;

    NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawners call this right after Instantiate, so the agent may not be cached yet.
    /// </summary>
    public void AssignStats()
    {
        if (agent == null)
        {
            agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        }
        // With the defaults, speed falls between 1 and 12 and acceleration between 1 and 6.
        agent.speed = UnityEngine.Random.Range(min, max);
        agent.acceleration = UnityEngine.Random.Range(min,max/2);
    }
}
