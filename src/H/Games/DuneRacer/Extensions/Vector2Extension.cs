/*
 * Rotates 2D vectors counterclockwise by an angle in degrees, using the standard rotation matrix.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Extensions
{
    public static class Vector2Extension
    {
        public static Vector2 GetRotated(this Vector2 vector, float degrees)
        {
            float radians = degrees * Mathf.Deg2Rad;
            float sin = Mathf.Sin(radians);
            float cos = Mathf.Cos(radians);

            float tx = vector.x;
            float ty = vector.y;
            // Vector2 is a struct, so this changes only the local copy and the caller's vector
            // stays as it was, as with GetRotatedCopy. Example: (1, 0) at 90 degrees gives about
            // (0, 1).
            vector.x = (cos * tx) - (sin * ty);
            vector.y = (sin * tx) + (cos * ty);

            return vector;
        }

        public static Vector2 GetRotatedCopy(this Vector2 vector, float degrees)
        {
            float radians = degrees * Mathf.Deg2Rad;
            float sin = Mathf.Sin(radians);
            float cos = Mathf.Cos(radians);

            float tx = vector.x;
            float ty = vector.y;

            return new Vector2((cos * tx) - (sin * ty), (sin * tx) + (cos * ty));
        }
    }
}
