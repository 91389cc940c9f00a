/*
 * Serializable Min and Max pair with width, random pick, clamp and interpolation.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Maths
{
    [System.Serializable]
    public class FloatRange
    {
        public float Min;
        public float Max;

        public FloatRange()
        {
        }

        public FloatRange(float min, float max)
        {
            Min = min;
            Max = max;
        }

        public float Width => Max - Min;

        public float GetRandom()
        {
            // The float Random.Range includes both ends.
            return Random.Range(Min, Max);
        }

        public float Clamp(float value)
        {
            return Mathf.Clamp(value, Min, Max);
        }

        public float Lerp(float t)
        {
            // Mathf.Lerp clamps t to 0..1: Lerp(1.5) on 2..6 gives 6.
            return Mathf.Lerp(Min, Max, t);
        }
    }
}
