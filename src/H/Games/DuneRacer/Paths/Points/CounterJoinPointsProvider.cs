/*
 * Computes a join point from an edge point and a mid point, starting at their midpoint. When
 * midPoint is within 0.1 of firstMidPoint, the point is mirrored across the edge point along the
 * dominant axis. Otherwise it is snapped to the edge point's coordinate on the other axis.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
    public class CounterJoinPointsProvider : IJoinPointsProvider
    {
        /// <summary>
        /// Example: edge (0,0) and mid (4,2) give (2,1) with a mostly horizontal offset, so the
        /// result is (2,0), or (2,-1) when mid is near firstMidPoint.
        /// </summary>
        public Vector3 GetPoint(Vector3 edgePoint, Vector3 midPoint, Vector3 firstMidPoint)
        {
            var pointPosition = (edgePoint + midPoint) * 0.5f;
            var edgeMidVector = pointPosition - edgePoint;

            if ((firstMidPoint - midPoint).magnitude < 0.1f)
            {
                if (Mathf.Abs(edgeMidVector.y) < Mathf.Abs(edgeMidVector.x))
                {
                    pointPosition.y = 2.0f * edgePoint.y - pointPosition.y;
                }
                else
                {
                    pointPosition.x = 2.0f * edgePoint.x - pointPosition.x;
                }
            }
            else if (Mathf.Abs(edgeMidVector.y) < Mathf.Abs(edgeMidVector.x))
            {
                pointPosition.y = edgePoint.y;
            }
            else
            {
                pointPosition.x = edgePoint.x;
            }

            return pointPosition;
        }
    }
}
