using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
    public class CounterJoinPointsProvider : IJoinPointsProvider
    {
        public Vector3 GetPoint(Vector3 edgePoint, Vector3 midPoint, Vector3 firstMidPoint)
        {
            var vector = (edgePoint + midPoint) * 0.5f;
            var edgeMidVector = vector - edgePoint;

            if ((firstMidPoint - midPoint).magnitude < 0.1f)
            {
                if (Mathf.Abs(edgeMidVector.y) < Mathf.Abs(edgeMidVector.x))
                {
                    vector.y = 2.0f * edgePoint.y - vector.y;
                }
                else
                {
                    vector.x = 2.0f * edgePoint.x - vector.x;
                }
            }
            else if (Mathf.Abs(edgeMidVector.y) < Mathf.Abs(edgeMidVector.x))
            {
                vector.y = edgePoint.y;
            }
            else
            {
                vector.x = edgePoint.x;
            }

            return vector;
        }
    }
}
