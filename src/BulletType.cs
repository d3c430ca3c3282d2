/*
 * Toggles the shot type between Bullet and Laser each time the middle mouse button is pressed. It
 * passes every new value to the PlayerShoot on the same object, which Start must have found first.
 */
using UnityEngine;
using Player;

public class BulletType : MonoBehaviour
{

    private Player.BulletTypes bulletType;

    private PlayerShoot playerShoot;

    void Start()
    {
        playerShoot = GetComponent<PlayerShoot>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(2))
        {
            switch (bulletType)
            {
                case Player.BulletTypes.Bullet:
                    bulletType = Player.BulletTypes.Laser;
       
                    playerShoot.UpdateBulletType(bulletType);
                    break;
                case Player.BulletTypes.Laser:
                    bulletType = Player.BulletTypes.Bullet;
            
                    playerShoot.UpdateBulletType(bulletType);
                    break;
                default:
                    Debug.Log("Type not found");
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the locally held type, which matches the value last sent to PlayerShoot.
    /// </summary>
    public BulletTypes GetBulletType()
    {
        return bulletType;
    }
}
