using UnityEngine;

/// <summary>
/// Spawns enemies on a cooldown while the player is near this volume.
/// </summary>
public class SpawnPrefab : MonoBehaviour
{
    public float cooldown;
    public float enemyPoolSize; // Once enemies Active >= this, it stops spawning.
    private float enemiesActive;

    public GameObject prefab;
    public Rigidbody player;

    private float time;
    private Vector3 spawnPosition;

    private float xScale;
    private float yScale;
    private float zScale;

    private GameObject enemy;
    private EnemyMove instanceScript;

    // Start is called before the first frame update
    void Start()
    {
        // Scale is cached once, so the activation radius ignores later resizing.
        xScale = transform.localScale.x;
        yScale = transform.localScale.y;
        zScale = transform.localScale.z;
    }

    // Update is called once per frame
    void Update()
    {
        // The player counts as near within 1.5 times the largest scale axis, e.g. 15 units for a
        // scale of 10.
        if (Vector3.Distance(player.position,transform.position) > Mathf.Max(xScale * 1.5f, zScale * 1.5f, yScale * 1.5f))
        {
            return;
        }
        // The timer only runs while the player is in range.
        time += Time.deltaTime;
        if (time >= cooldown && enemiesActive < enemyPoolSize)
        {
            time = 0;
            spawnPosition = getPos();
            enemy = Instantiate(prefab, spawnPosition, Quaternion.identity);
            enemy.GetComponent<EnemyVariance>().AssignStats();
            // The count only increases, so once enemyPoolSize spawns have happened this spawner
            // stops for good.
            enemiesActive += 1;
        }
    }

    /// <summary>
    /// Picks a random point on the volume's top face, raised half a unit above it.
    /// </summary>
    private Vector3 getPos()
    {
        // Calculate random X and Z positions within the object's scale
        float randomX = Random.Range(
            transform.position.x - transform.localScale.x / 2f,
            transform.position.x + transform.localScale.x / 2f
        );
        float fixedY = transform.position.y + (transform.localScale.y / 2f) + 0.5f;

        float randomZ = Random.Range(
            transform.position.z - transform.localScale.z / 2f,
            transform.position.z + transform.localScale.z / 2f
        );

        // Return the combined position
        return new Vector3(randomX, fixedY, randomZ);
    }

}
