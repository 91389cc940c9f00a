/*
 * The sound effects that Game code can request from the sound controller.
 */
namespace Game.Code.Sound
{
    public enum SoundType
    {
        HighScore,
        CarExplosion,
        TruckExplosion,
        BasicHit,
        ObstacleExplosion
    }
}
