using UnityEngine;

/// <summary>
/// Holds a damage value and a type string, read through getDmg and getType.
/// </summary>
public class ProjData : MonoBehaviour
{
    private int dmg;

    private string type;
        
    public ProjData(int dmg, string type)
    {
        this.dmg = dmg;
        this.type = type;
    }

    public int getDmg()
    {
        return dmg;
    }

    public string getType() {
        return type;
    }
}
