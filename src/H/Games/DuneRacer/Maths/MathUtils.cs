/*
 * Holds one shared float tolerance of 0.001.
 */
namespace H.Games.DuneRacer.Maths
{
    public static class MathUtils
    {
        public const float Epsilon = 0.001f;
    }
}
