using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// Fills a zone with enemies once and turns on the teleporter when they are all dead.
/// </summary>
public class SpawnXPrefab : MonoBehaviour
{
    [Header("Spawn Options")]
    public float enemyPoolSize; // Once enemies Active >= this, it stops spawning until the zone is reset.
    [Header("Objects")]
    public GameObject teleporterPrefab;
    public GameObject prefab;
    public Rigidbody player;
    public List<GameObject> enemies = new List<GameObject>();
    public AudioSource playOnSpawn;

    private Vector3 spawnPosition;

    private float xScale;
    private float yScale;
    private float zScale;

    private GameObject enemy;
    private EnemyMove instanceScript;

    private bool spawned;

    // Start is called before the first frame update
    void Start()
    {
        xScale = transform.localScale.x;
        yScale = transform.localScale.y;
        zScale = transform.localScale.z;
    }

    // Update is called once per frame
    void Update()
    {
        // Distance check and reseting the zone so you cant just leave the area and come back
        if (Vector3.Distance(player.position,transform.position) > Mathf.Max(xScale * 1.5f, zScale * 1.5f, yScale * 1.5f))
        {
            spawned = false;
            teleporterPrefab.SetActive(false);
            return;
        }

        // Spawn a single enemy
        if (!spawned && enemies.Count < enemyPoolSize)
        {
     
            spawnPosition = getPos();
            enemy = Instantiate(prefab, spawnPosition, Quaternion.identity); // Spawn at said position
            enemy.GetComponent<EnemyVariance>().AssignStats(); // Assign some arbitrary stats
            // Destroyed enemies are removed from this list by killedAll, which frees room in the
            // pool.
            enemies.Add(enemy); // Add reference for tracking purposes
        }
        else
        {
            spawned = true;
        }

        // Once all enemies in the zone are killed, activates teleporter and plays teleporter sound once
        if (killedAll() && !teleporterPrefab.activeSelf)
        {
            teleporterPrefab.SetActive(true);
            // Throws if playOnSpawn is not set.
            AudioSource.PlayClipAtPoint(playOnSpawn.clip, teleporterPrefab.transform.position);
        }
        killedAll();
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

    // Resets the zone
    public void reset()
    {
        spawned = false;
    }

    // Iterates over the list, if the object is destroyed remove its reference and contiute iterating, else isnt true therefore not all are killed.
    private bool killedAll()
    {
        bool allKilled = true;
        for (int i = enemies.Count - 1; i >= 0; i--)
        {
            if (enemies[i].IsDestroyed())
            {
                enemies.RemoveAt(i);
            }
            else
            {
                allKilled = false;
            }
        }
        return allKilled;
    }
}
