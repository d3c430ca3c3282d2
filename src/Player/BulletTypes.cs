/*
 * The two shot kinds PlayerShoot dispatches on: raycast laser and physical bullet.
 */
namespace Player
{
    public enum BulletTypes {
        Bullet, Laser
    }
}
