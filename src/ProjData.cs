using UnityEngine;

/// <summary>
/// Holds a damage value and a type string, set on the prefab or through init and read through
/// getDmg and getType.
/// </summary>
public class ProjData : MonoBehaviour
{
    [SerializeField]
    private int dmg;

    [SerializeField]
    private string type;
        
    public void init(int dmg, string type)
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
