/*
 * Plays random clips loaded from a Resources folder while the pObject body is within 15 units.
 * Whenever the source is idle in range a new clip starts, so clips follow one another; leaving the
 * range stops playback.
 */
using UnityEngine;

public class PlayPlaylistInRange : MonoBehaviour
{
    public AudioSource audioSource;
    public Rigidbody pObject;
    public string folderName;

    public const float offset = 15f;
    private float distance;

    private AudioClip[] audioClips;

    // Start is called before the first frame update
    void Start()
    {
        audioSource.Stop();
        audioClips = Resources.LoadAll<AudioClip>(folderName);

        if (audioClips.Length == 0)
        {
            Debug.LogError("No audio clips found in the folder " + folderName + "!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, pObject.position);

        // At exactly 15 units neither branch runs, so playback is left as it is.
        if (distance < offset && !audioSource.isPlaying)
        {
            PlayRandomClip();
        }
        else if (distance > offset)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }

    private void PlayRandomClip()
    {
            if (audioClips.Length > 0)
            {
                
                // The upper bound is exclusive, so any index is valid, and the same clip can
                // repeat.
                int randomIndex = Random.Range(0, audioClips.Length);
                audioSource.clip = audioClips[randomIndex];
                audioSource.Play();

            }


    }

}
