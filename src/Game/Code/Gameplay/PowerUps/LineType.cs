/*
 * The three lanes, ordered left to right; RoadGenerator relies on this order when it compares
 * lanes.
 */
namespace Game.Code.Gameplay.PowerUps
{
    public enum LineType
    {
        Left,
        Middle,
        Right
    }
}
