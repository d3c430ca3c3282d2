/*
 * Shows the current, average, lowest and highest frame rate over a rolling window of recent
 * frames, using unscaled time so that time scale does not skew it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    public TextMeshProUGUI text;
    public int maxSize = 100;
    private Queue<float> lastFps = new Queue<float>();

    private float fps;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        fps = 1.0f / Time.unscaledDeltaTime;
        lastFps.Enqueue(fps);

        // Trimming runs while the count is at least maxSize, so the window holds maxSize minus one
        // samples: 99 with the default.
        while (lastFps.Count >= maxSize)
        {
            lastFps.Dequeue();
        }
        text.text = "Current: " + fps.ToString("F0") + " FPS" + "\nAvg: " + lastFps.Average().ToString("F0") + " FPS" + "\nLow: " + lastFps.Min().ToString("F0") + " FPS" + "\nHigh: " + lastFps.Max().ToString("F0") + " FPS";

    }
}
