using UnityEngine;

public class EnemyCollide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// On a projectile hit, asks the projectile's ProjData for its damage value.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject obj = collision.gameObject;

        // Projectile Damage
        if (obj.CompareTag("Projectile"))
        {
            // Throws if an object tagged Projectile has no ProjData component.
            obj.GetComponent<ProjData>().getDmg();
        }
    }
}
