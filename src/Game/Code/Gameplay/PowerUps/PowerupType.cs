/*
 * The power-up kinds a button can sell and activate.
 */
namespace Game.Code.Gameplay.PowerUps
{
    public enum PowerupType
    {
        Bullet,
        Enlarge,
        Shield
    }
}
