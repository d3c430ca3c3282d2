using TMPro;
using UnityEngine;

/// <summary>
/// Copies this object's tag onto its direct children only, not grandchildren.
/// </summary>
public class InitTag : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        foreach (Transform x in transform)
        {
            x.tag = this.tag;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
