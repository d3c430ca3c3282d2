/*
 * Tilts the light one degree about its own X axis every incrementInterval seconds; at 2 seconds, a
 * full turn takes 12 minutes.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
    public float incrementInterval = 2f; 
    private float delta;
    public Light light;

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;

        if (delta >= incrementInterval)
        {
            light.transform.rotation *= Quaternion.Euler(1, 0, 0);
            delta = 0;
        }
    }
}
