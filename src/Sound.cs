using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

/// <summary>
/// Holds an AudioListener reference and has no behaviour of its own.
/// </summary>
public class Sound : MonoBehaviour
{
    public AudioListener david;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
