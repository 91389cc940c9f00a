/*
 * Turn directions: lane changes left or right, or forward and backward between the two positions.
 */
namespace Game.Code.Gameplay.Road
{
    public enum MovementType
    {
        Left,
        Right,
        Forward,
        Backward
    }
}
