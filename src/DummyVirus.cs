/*
 * Once health falls to a tenth of the maximum or below (10 of 100), clones this object a few units
 * away on X and Z. It then deals full damage so that the original is destroyed.
 */
using UnityEngine;

public class DummyVirus : MonoBehaviour
{
    Health health;
    const float treshold = 0.1f;
    const int maxX = 5;
    const int maxZ = 5;
    int maxHealth;
    // Start is called before the first frame update
    void Start()
    {
        health = GetComponent<Health>();
        maxHealth = health.GetMHealth();
    }

    // Update is called once per frame
    void Update()
    {
        if (health.GetCHealth() <= maxHealth*treshold)
        {
            Vector3 offset = new Vector3(UnityEngine.Random.Range(-maxX,maxX),0f,UnityEngine.Random.Range(-maxZ, maxZ));
            Vector3 spawn_at = transform.position + offset;
            Instantiate(gameObject,spawn_at,Quaternion.identity);
            health.TakeDamage(maxHealth);
        }
    }
}
