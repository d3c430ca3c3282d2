/*
 * Damages a Player-tagged object it touches: on first contact at most once per attackCooldown
 * seconds, and while contact lasts at the shorter interval used by OnCollisionStay. Both paths
 * share lastAttackTime, cache the target's HealthPlayer, and silence the hit sound once that
 * target is dead.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public int damage;
    public float attackCooldown = 1.5f;
    public float stayModifier = 1.5f;
    public AudioSource hitSound;
    private float lastAttackTime;
    private HealthPlayer healthPlayer;

    void Start()
    {
        hitSound.Stop();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (healthPlayer == null)
            {
                healthPlayer = other.gameObject.GetComponent<HealthPlayer>();
            }
            if (healthPlayer.IsDead())
            {
                stopSound();
            }
            // lastAttackTime starts at zero, so with the default of 1.5 the first hit can land
            // only after game time has reached 1.5 seconds.
            if (Time.time >= lastAttackTime + attackCooldown)
            {
                dealDamage(other.gameObject);
            }
        }
    }

    /// <summary>
    /// While contact continues, the cooldown is divided by stayModifier; with the defaults, hits
    /// come every 1 second.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (healthPlayer == null)
            {
                healthPlayer = other.gameObject.GetComponent<HealthPlayer>();
            }
            if (healthPlayer.IsDead())
            {
                stopSound();
            }
            if (Time.time >= lastAttackTime + attackCooldown/stayModifier)
            {
                dealDamage(other.gameObject);
            }
        }
    }

    void dealDamage(GameObject player)
    {
        lastAttackTime = Time.time;
        healthPlayer = player.GetComponent<HealthPlayer>();
        healthPlayer.TakeDamage(damage);
        // The hit sound plays only on hits that leave the target alive.
        if (!healthPlayer.IsDead())
        {
            hitSound.Play();
        }
        
    }

    public void stopSound()
    {
        hitSound.Stop();
    }
}
