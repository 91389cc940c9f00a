/*
 * Enemy categories: three car sizes and an obstacle.
 */
namespace Game.Code.Gameplay.Cars
{
    public enum EnemyType
    {
        Small,
        Medium,
        Large,
        Obstacle
    }
}
