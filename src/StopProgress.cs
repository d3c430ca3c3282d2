using UnityEngine;

/// <summary>
/// Holds a private flag that nothing in this class reads or writes after initialisation.
/// </summary>
public class StopProgress : MonoBehaviour
{
    private bool stopProgress = false;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
