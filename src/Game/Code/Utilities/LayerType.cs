/*
 * Game layers, with each value used by LayerConverter as the layer index.
 */
namespace Game.Code.Utilities
{
    public enum LayerType
    {
        Enemy = 8,
        Road = 9,
        Turn = 10,
        IgnoreCollision = 11,
        Powerup = 12,
        Cursor = 13,
        Player = 14,
        Lamp = 15
    }
}
