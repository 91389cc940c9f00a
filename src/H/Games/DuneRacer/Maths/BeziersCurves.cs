/*
 * De Casteljau sampling: GetCurve sizes the output from the control polygon's length and evaluates
 * evenly spaced t from 0 to 1 through GetPoint, which reuses one scratch array.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Maths
{
    public static class BeziersCurves
    {
        // Samples the Bezier curve of any number of control points, density = points per unit of control polygon length.
        public static Vector3[] GetCurve(Vector3[] controlPoints, float density)
        {
            float length = 0f;
            for (int i = 1; i < controlPoints.Length; i++)
            {
                length += (controlPoints[i] - controlPoints[i - 1]).magnitude;
            }

            // At least two points: length 4.3 at density 2 gives ceil(8.6) + 1 = 10, so t steps by
            // 1/9.
            int count = Mathf.Max(2, Mathf.CeilToInt(length * density) + 1);
            Vector3[] points = new Vector3[count];
            Vector3[] work = new Vector3[controlPoints.Length];
            for (int i = 0; i < count; i++)
            {
                points[i] = GetPoint(controlPoints, work, (float)i / (count - 1));
            }
            return points;
        }

        private static Vector3 GetPoint(Vector3[] controlPoints, Vector3[] work, float t)
        {
            controlPoints.CopyTo(work, 0);
            // Each pass lerps neighbours and shortens the live span by one, leaving the curve
            // point in work[0].
            for (int n = work.Length - 1; n > 0; n--)
            {
                for (int i = 0; i < n; i++)
                {
                    work[i] = Vector3.Lerp(work[i], work[i + 1], t);
                }
            }
            return work[0];
        }
    }
}
