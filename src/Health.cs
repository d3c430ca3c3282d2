using UnityEngine;

/// <summary>
/// Tracks enemy health and plays hit and death sounds; destroys the object when health reaches
/// zero.
/// </summary>
public class Health : MonoBehaviour
{
    public int mHealth = 100;
    public int cHealth = 100;
    public int cc = 0;

    public AudioSource hitSound;
    public AudioSource deathSound;


    // Start is called before the first frame update
    public void Start()
    {
        // Resets to full each Start, so clones of damaged objects begin at maximum health.
        cHealth = mHealth;
        // Briefly starting and stopping each source leaves them silent at spawn.
        hitSound.Play();
        hitSound.Stop();
        deathSound.Play();
        deathSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors current health into a public field every frame.
        cc = cHealth;
    }

    public void TakeDamage(int damage)
    {
        // Already dying: a further hit before the destroy plays no second death sound.
        if (cHealth <= 0)
        {
            return;
        }
        cHealth -= damage;
        if (cHealth <= 0)
        {
            if (deathSound != null)
            {
                // PlayClipAtPoint plays on a separate temporary object, so the sound outlives this
                // one.
                AudioSource.PlayClipAtPoint(deathSound.clip, transform.position); // Play the death sound at the position of the object being destroyed.
            }

            Destroy(this.gameObject);
        }
        else
        {
            // Skips a hit sound that is still playing, so rapid hits do not restart it.
            if (hitSound != null && !hitSound.isPlaying)
            {
                hitSound.Play();
            }
        }
        

    }

    public int GetCHealth()
    {
        return cHealth;
    }

    public int GetMHealth()
    {
        return mHealth;
    }
}
