/*
 * Yields a join point halfway to the neighbour and aligns it with the edge point on one axis.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	public class MiddleJoinPointsProvider : IJoinPointsProvider
	{
		private float ratio;

		public Vector3 GetPoint(Vector3 edgePoint, Vector3 midPoint, Vector3 firstMidPoint)
		{
			Vector3 pointPosition = (edgePoint + midPoint) * 0.5f;
			Vector3 direction = pointPosition - edgePoint;

			// Example: edge (0,0) and neighbour (4,2) give halfway (2,1). That offset is mostly
			// horizontal, so y snaps to 0 and the result is (2,0).
			if (Mathf.Abs(direction.y) < Mathf.Abs(direction.x))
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
