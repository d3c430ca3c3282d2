/*
 * Cycles the fire mode from Semi to Auto to Burst and back to Semi on each press of a configurable
 * key. Every new mode is passed to the PlayerShoot on the same object.
 */
using UnityEngine;
using Player;

public class FiringMode : MonoBehaviour
{
    
    public string keyBind = "Y";
    private FireMode fireMode;

    private KeyCode keyBindFinal;
    private PlayerShoot playerShoot;

    void Start()
    {
        playerShoot = GetComponent<PlayerShoot>();
        // keyBind must exactly match a KeyCode member name such as Y or F, since the match is
        // case-sensitive; a name that does not parse falls back to Y with a warning.
        if (!System.Enum.TryParse(keyBind, out keyBindFinal))
        {
            Debug.LogWarning($"Invalid key bind '{keyBind}'. Defaulting to 'Y'.");
            keyBindFinal = KeyCode.Y;
        }
        if (fireMode != FireMode.Semi || fireMode != FireMode.Auto || fireMode != FireMode.Burst)
        {
            fireMode = FireMode.Semi;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(keyBindFinal))
        {
            switch (fireMode)
            {
                case FireMode.Semi:
                    fireMode = FireMode.Auto;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                case FireMode.Auto:
                    fireMode = FireMode.Burst;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                case FireMode.Burst:
                    fireMode = FireMode.Semi;
                    playerShoot.UpdateFireMode(fireMode);
                    break;
                default:
                    Debug.LogWarning("Could not find Firing Mode.");
                    break;
            }
        }
    }


    /// <summary>
    /// Returns the locally held mode, which matches the value last sent to PlayerShoot.
    /// </summary>
    public FireMode GetFireMode()
    {
        return fireMode;
    }
}
