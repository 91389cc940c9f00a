using UnityEngine;

namespace H.Games.DuneRacer.Maths
{
    // Piecewise linear value of a key (level, x, angle...): each point is (key, value), keys ascending.
    [System.Serializable]
    public class ExtendedFloatRange
    {
        [SerializeField] private Vector2[] points = new Vector2[0];

        public float Last => points[points.Length - 1].y;

        public float GetValue(float key)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (key <= points[i].x)
                {
                    return i == 0 ? points[0].y : Mathf.Lerp(points[i - 1].y, points[i].y, (key - points[i - 1].x) / (points[i].x - points[i - 1].x));
                }
            }
            return Last;
        }
    }
}
