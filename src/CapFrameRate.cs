using UnityEngine;
using UnityEngine.UI;

public class CapFrameRate : MonoBehaviour
{
    double frameRate = 0f;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the highest refresh rate among all supported resolutions so the frame cap matches
        // the fastest mode.
        foreach (Resolution resolution in Screen.resolutions)
        {
            if (resolution.refreshRateRatio.value > frameRate)
            {
                frameRate = resolution.refreshRateRatio.value;
            }


            Debug.Log(resolution.width.ToString() + "x" + resolution.height.ToString() + " : " + resolution.refreshRate.ToString());
        }

        // Rounds to the nearest whole rate, e.g. 59.94 Hz becomes a target of 60 fps.
        Application.targetFrameRate = (int)System.Math.Round(frameRate);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
