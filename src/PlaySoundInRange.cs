using UnityEngine;

/// <summary>
/// Loops one sound on and off as the player enters or leaves a 15-unit radius.
/// </summary>
public class PlaySoundInRange : MonoBehaviour
{
    public AudioSource audioSource;
    public Rigidbody pObject;
    private float distance;
    public const float offset = 15f;

    // Start is called before the first frame update
    void Start()
    {
        audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, pObject.position);

        if (distance < offset && !audioSource.isPlaying)
        {
            audioSource.Play();
        }
        else if (distance > offset)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }
}
