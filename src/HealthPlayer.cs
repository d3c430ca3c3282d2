/*
 * Keeps the player's hit points, which Start resets to mHealth, and lowers them in TakeDamage;
 * each hit passes the new value to the HealthBarHandler on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPlayer : MonoBehaviour
{
    public Canvas deathScreen;

    public AudioSource deathSound;

    private bool isDead;
    
    public int mHealth = 100;
    public int cHealth = 100;

    private HealthBarHandler healthBar;
    
    // Start is called before the first frame update
    public void Start()
    {
        healthBar = gameObject.GetComponent<HealthBarHandler>();
        deathSound.Stop();
        cHealth = mHealth;
        deathScreen.gameObject.SetActive(false);
    }

    public void TakeDamage(int damage)
    {
        cHealth -= damage;
        // isDead lets the death sound and canvas fire only on the first drop to zero or below,
        // while later hits keep lowering health.
        if (cHealth <= 0 && !isDead)
        {
            isDead = true;
            deathSound.Play();
            deathScreen.gameObject.SetActive(true);
        }
        healthBar.UpdateHealthBar(cHealth);
    }

    public int GetCHealth()
    {
        return cHealth;
    }

    public int GetMHealth()
    {
        return mHealth;
    }
    public bool IsDead()
    {
        return isDead;
    }
}
