/*
 * Returns true with the given percent chance; for example, 25 passes about a quarter of the time.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
    public static class Mathematics
    {
        public static bool IsInPercentRange(float percent)
        {
            return Random.Range(0f, 100f) < percent;
        }
    }
}
