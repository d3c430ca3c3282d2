/*
 * Stops whatever rigidbody a projectile strikes. If the target is not tagged Player, the
 * projectile's own rb is stopped as well, and when the target has a Health it takes damage and the
 * projectile is destroyed.
 */
using UnityEngine;

public class Projectile: MonoBehaviour
{
    public int damage = 10;
    public Rigidbody rb;
    public Rigidbody collRb;
    private Health health;

    void OnCollisionEnter(Collision collision)
    {
        GameObject hitTarget = collision.gameObject;
        if ((collRb = hitTarget.GetComponent<Rigidbody>()) != null)
        {
            collRb.linearVelocity = Vector3.zero;
        }
        if (hitTarget.tag != "Player")
        {
            if ((health = hitTarget.GetComponent<Health>()) != null)
            {
                health.TakeDamage(damage);
                Destroy(gameObject);
            }
            rb.linearVelocity = Vector3.zero;
        }
    }
}
