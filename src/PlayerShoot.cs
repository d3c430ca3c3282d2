/*
 * Turns Fire1 input into laser or bullet shots that share a magazine, a cooldown and a reload.
 * Each frame, unless a reload is running, Update refreshes the fire mode and shot kind from the
 * FiringMode and BulletType components, then gates the trigger by mode and by the time since
 * lastShotTime. Laser shots raycast from the camera, damage any Health hit and draw a fading
 * LineRenderer beam, while bullet shots launch a rigidbody prefab. Pulling the trigger with too
 * few rounds starts the reload coroutine, which blocks Update until the magazine is refilled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PlayerShoot : MonoBehaviour
{
    /// <summary>
    /// Time of the most recent single shot; it starts at 0, and every Update gate measures cd or
    /// cd/4 from it.
    /// </summary>
    private float lastShotTime;
    public int burstCount = 3;
    public float burstCooldown = 0.05f;
    public Transform camera;
    public Rigidbody bulletFab;
    public Transform spawn;
    public AudioSource bulletSound;

    /// <summary>
    /// Rounds left; each FireBullet or SpawnBullet call takes one and reload refills it to
    /// maxMagSize, so with 12 rounds and burstCount 3, four bursts empty it.
    /// </summary>
    private float cMagSize;

    public float damage = 10f;
    public float projSpeed = 20f;
    /// <summary>
    /// Base cooldown: semi and auto wait cd/4 after the last shot (0.1375 s at 0.55), and bursts
    /// wait the full cd after the last shot of the burst.
    /// </summary>
    public float cd = .55f;
    private float reloadTimePassed;

    public float maxMagSize = 12f;
    public float reloadTime = 1.5f;
    public AudioSource reloadSound;

    public Image cdIndicator;

    /// <summary>
    /// Scratch reference that FireBullet reuses for the Health found on the hit collider.
    /// </summary>
    private Health health;

    private Player.BulletTypes bulletType;
    private BulletType currentType;
    /// <summary>
    /// True for the whole reload wait; Update returns at its first check, so no input, mode refresh
    /// or indicator change happens until the refill.
    /// </summary>
    private bool reloading;

    private FireMode currentFireMode;
    private FiringMode firingMode;

    [Header("Laser")]
    public AudioSource laserSound;
    public GameObject laserPrefab;
    public Transform laserSpawn;
    [FormerlySerializedAs("lengthIfNotHit")]
    public float range;

    public float fadeDuration = 0.3f;

    private void Start()
    {
        reloadSound.Stop();
        bulletSound.Stop();
        laserSound.Stop();
        cMagSize = maxMagSize;
        // If a FiringMode or BulletType component is missing, the enum defaults Semi and Bullet
        // stay in effect, and Update retries GetComponent every frame.
        if ((firingMode = GetComponent<FiringMode>()) != null)
        {
            currentFireMode = firingMode.GetFireMode();
        }

        if ((currentType = GetComponent<BulletType>()) != null)
        {
            bulletType = currentType.GetBulletType();
        }
    }

    void Update()
    {
        if (reloading)
        {
            return;
        }
        
        // Mode and type are re-read from the components every frame, so values set through
        // UpdateFireMode or UpdateBulletType last only while the matching component is absent.
        if (firingMode != null)
        {
            currentFireMode = firingMode.GetFireMode();
        }
        else
        {
            firingMode = GetComponent<FiringMode>();
        }
        
        if (currentType != null)
        {
            bulletType = currentType.GetBulletType();
        }
        else
        {
            currentType = GetComponent<BulletType>();
        }
        
        if (bulletType == Player.BulletTypes.Laser)
        {
            switch (currentFireMode)
            {
                case FireMode.Semi:
            
                    // Semi needs a fresh press through GetButtonDown; pulling the trigger with an
                    // empty magazine starts a reload instead of firing.
                    if (Input.GetButtonDown("Fire1") && Time.time >= lastShotTime + (cd / 4f))
                    { 
                        if (cMagSize >= 1)
                        {
                            FireBullet(); 
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
                case FireMode.Auto:
            
                    // Auto uses GetButton, so holding the trigger fires one shot every cd/4 until
                    // the magazine runs out.
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + (cd / 4f))
                    { 
                        if (cMagSize >= 1)
                        {
                            FireBullet(); 
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
                case FireMode.Burst:
            
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd)
                    { 
                        // A burst needs burstCount rounds; with fewer left, for example 2 of 3,
                        // the trigger starts a reload and the leftover rounds are replaced by a
                        // full magazine.
                        if (cMagSize >= burstCount)
                        {
                            StartCoroutine(FireBurst());
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
            }
        }
        else if (bulletType == Player.BulletTypes.Bullet)
        {
            // Same gating as the laser branch, but each shot spawns a physical bullet through
            // SpawnBullet.
            switch (currentFireMode)
            {
                case FireMode.Semi:
            
                    if (Input.GetButtonDown("Fire1") && Time.time >= lastShotTime + (cd / 4f))
                    { 
                        if (cMagSize >= 1)
                        {
                            SpawnBullet(); 
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
                case FireMode.Auto:
            
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + (cd / 4f))
                    { 
                        if (cMagSize >= 1)
                        {
                            SpawnBullet(); 
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
                case FireMode.Burst:
                    if (Input.GetButton("Fire1") && Time.time >= lastShotTime + cd)
                    { 
                        if (cMagSize >= burstCount)
                        {
                            StartCoroutine(FireBurst());
                        }
                        else
                        {
                            StartCoroutine(reload());
                        }
                    }
                    break;
            }
        }
        
        // Green once cd (burst) or cd/2 (other modes) has passed since lastShotTime; at cd 0.55
        // that is 0.275 s for semi and auto. Because Update returns early while reloading, the
        // colour does not change during a reload.
        cdIndicator.color = (Time.time >= lastShotTime + ((currentFireMode == FireMode.Burst) ? cd : cd / 2f)) ? Color.green : Color.red;
    }

    void FireBullet()
    {
        cMagSize--;
        laserSound.Play();
        // The ray starts at the camera and skips the Player layer through the inverted mask, and
        // damage is rounded to an int, so 10.6 becomes 11. The beam runs from laserSpawn to the
        // hit point, or to the full-range point on a miss.
        if (Physics.Raycast(camera.position, camera.forward, out RaycastHit hit, range, ~LayerMask.GetMask("Player")))
        {
            if ((health = hit.collider.GetComponent<Health>()) != null)
            {
                health.TakeDamage(Mathf.RoundToInt(damage));
            }

            createLaser(hit.point);
        }
        else
        {
            createLaser(camera.position + camera.forward * range);
        }

        lastShotTime = Time.time;
    }

    void SpawnBullet()
    {
        cMagSize--;
        bulletSound.Play();
        // The clone spawns at spawn's position with the camera's rotation; the impulse changes its
        // velocity by projSpeed divided by the rigidbody mass, and the clone is destroyed after 15
        // s.
        Rigidbody bullet = Instantiate(bulletFab, spawn.position, camera.rotation);
        bullet.AddForce(bullet.transform.forward * projSpeed, ForceMode.Impulse);
        Destroy(bullet.gameObject, 15f);
        lastShotTime = Time.time;
    }
    
    private IEnumerator FireBurst()
    {
        // The first shot runs as soon as StartCoroutine is called and each shot resets
        // lastShotTime, so Update cannot start an overlapping burst until cd after the last shot.
        // Rounds are checked once before the burst, not before each shot.
        for (int i = 0; i < burstCount; i++)
        {
            if (bulletType == Player.BulletTypes.Laser)
            {
                FireBullet();
            }
            else if (bulletType == Player.BulletTypes.Bullet)
            {
                SpawnBullet();
            }
            yield return new WaitForSeconds(burstCooldown);
        }
    }

    public void UpdateFireMode(FireMode newFireMode)
    {
        currentFireMode = newFireMode;
    }
    
    public void UpdateBulletType(Player.BulletTypes newBulletType)
    {
        bulletType = newBulletType;
    }

    void createLaser(Vector3 end)
    {
        // laserPrefab needs a LineRenderer on its root object for GetComponent to find it.
        LineRenderer line = Instantiate(laserPrefab).GetComponent<LineRenderer>();
        line.SetPositions(new Vector3[] { laserSpawn.position, end });
        StartCoroutine(fadeLine(line));
    }

    IEnumerator fadeLine(LineRenderer line)
    {
        float alpha = 1f;
        while (alpha > 0)
        {
            // Alpha falls linearly to zero over fadeDuration seconds, which at 0.3 s and 60 fps is
            // about 18 frames before the line object is destroyed.
            alpha -= Time.deltaTime / fadeDuration;
            line.startColor = new Color(line.startColor.r, line.startColor.g, line.startColor.b, alpha);
            line.endColor = new Color(line.endColor.r, line.endColor.g, line.endColor.b, alpha);
            yield return null;
        }
        Destroy(line.gameObject);
    }
    
    IEnumerator reload()
    {
        // Only Update starts this, and only while not already reloading, so one reload runs at a
        // time; after reloadTime the magazine becomes full no matter how many rounds were left.
        reloadSound.Play();
        reloading = true;
        yield return new WaitForSeconds(reloadTime);
        cMagSize = maxMagSize;
        reloading = false;
    }
}
