/*
 * Two positions; RoadGenerator moves Forward from Bottom to Top and Backward from Top to Bottom.
 */
namespace Game.Code.Gameplay.Road
{
    public enum PositionType
    {
        Bottom,
        Top
    }
}
