/// <summary>
/// The three trigger behaviours that PlayerShoot switches on when handling Fire1.
/// </summary>
public enum FireMode
{
    Semi, Auto, Burst
}
