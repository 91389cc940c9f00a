/*
 * A pair of float bounds, min and max, set together by the constructor.
 */
namespace Game.Code.Utilities
{
    public struct MinMaxVector
    {
        public float min;
        public float max;

        public MinMaxVector(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
