// Stand-in for Vectrosity: a 3D polyline whose spline points and lengths are computed for real; drawing does nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }

    public class VectorLine
    {
        private readonly List<Vector3> points3;

        /// <summary>
        /// name, width and lineType are ignored and no line object is created from them.
        /// </summary>
        public VectorLine(string name, List<Vector3> points, float width, LineType lineType)
        {
            points3 = points;
        }

        /// <summary>
        /// loop is ignored, so the curve never closes back to its first point as Vectrosity's does.
        /// </summary>
        public void MakeSpline(Vector3[] splinePoints, int segments, bool loop)
        {
            int sections = splinePoints.Length - 1;
            points3.Clear();
            for (int i = 0; i <= segments; i++)
            {
                float u = (float)i * sections / segments;
                int k = Mathf.Min((int)u, sections - 1);
                points3.Add(CatmullRom(Point(splinePoints, k - 1), Point(splinePoints, k), Point(splinePoints, k + 1), Point(splinePoints, k + 2), u - k));
            }
        }

        public float GetLength()
        {
            float length = 0f;
            for (int i = 1; i < points3.Count; i++)
            {
                length += Vector3.Distance(points3[i - 1], points3[i]);
            }
            return length;
        }

        public Vector3 GetPoint3D(float distance)
        {
            for (int i = 1; i < points3.Count; i++)
            {
                float segment = Vector3.Distance(points3[i - 1], points3[i]);
                if (distance <= segment)
                {
                    return Vector3.Lerp(points3[i - 1], points3[i], segment > 0f ? distance / segment : 0f);
                }
                distance -= segment;
            }
            return points3[points3.Count - 1];
        }

        /// <summary>
        /// Draws nothing, unlike Vectrosity.
        /// </summary>
        public void Draw3D()
        {
        }

        private static Vector3 Point(Vector3[] points, int index) => points[Mathf.Clamp(index, 0, points.Length - 1)];

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
