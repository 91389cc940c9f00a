/*
 * Inserts join points after a polyline's first point and before its last. GetPoints copies the
 * input into a larger array that leaves gaps at both ends. It then fills each gap by asking a join
 * provider for a point between the edge point and its inner neighbour, working toward the edge.
 * With more than two points the interior supplies the neighbours; with exactly two, each end uses
 * the opposite end.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	public class LinePointsProvider
	{
		private readonly IJoinPointsProvider startJoinPointsProvider;
		private readonly IJoinPointsProvider endJoinPointsProvider;
		private readonly int numOfStartJoinPoints;
		private readonly int numOfEndJoinPoints;

		public LinePointsProvider(IJoinPointsProvider startJoinPointsProvider, IJoinPointsProvider endJoinPointsProvider, int numOfStartJoinPoints, int numOfEndJoinPoints)
		{
			this.startJoinPointsProvider = startJoinPointsProvider;
			this.endJoinPointsProvider = endJoinPointsProvider;
			this.numOfStartJoinPoints = numOfStartJoinPoints;
			this.numOfEndJoinPoints = numOfEndJoinPoints;
		}

		public Vector3[] GetPoints(Vector3[] points)
		{
			// When no joins are requested, the caller gets the input array itself, not a copy.
			if (numOfStartJoinPoints + numOfEndJoinPoints <= 0)
			{
				return points;
			}

			// Fewer than two points have no pair of ends to join.
			if (points.Length < 2)
			{
				return points;
			}

			Vector3[] newPoints = new Vector3[points.Length + numOfStartJoinPoints + numOfEndJoinPoints];
			CopyBasePoints(points, newPoints);

			if (points.Length > 2) // Means there is any points between
			{
				AddStartJoinPoints(newPoints);
				AddEndJoinPoints(newPoints);
			}
			else
			{
				AddStartJoinPointsForTwo(newPoints);
				AddEndJoinPointsForTwo(newPoints);
			}

			return newPoints;
		}

		private void CopyBasePoints(Vector3[] from, Vector3[] to)
		{
			// Example: 4 points with 2 start joins and 1 end join give 7 slots. The inputs land at
			// 0, 3, 4 and 6, which leaves 1, 2 and 5 for joins.
			to[0] = from[0];
			for (var i = 1; i < from.Length - 1; ++i)
			{
				to[numOfStartJoinPoints + i] = from[i];
			}
			to[to.Length - 1] = from[from.Length - 1];
		}

		private void AddStartJoinPoints(Vector3[] points)
		{
			Vector3 edgePoint = points[0];

			var index = numOfStartJoinPoints;
			Vector3 firstMidPoint = points[index + 1];
			// Each join point is derived from the slot just after it, so the points step from the
			// interior toward the edge.
			for (var i = 0; i < numOfStartJoinPoints; ++i)
			{
				points[index] = startJoinPointsProvider.GetPoint(edgePoint, points[index + 1], firstMidPoint);
				--index;
			}
		}

		private void AddStartJoinPointsForTwo(Vector3[] points)
		{
			Vector3 edgePoint = points[0];

			var index = numOfStartJoinPoints;
			Vector3 midPoint = points[points.Length - 1];
			// There is no interior, so the far end stands in as the neighbour.
			points[index--] = startJoinPointsProvider.GetPoint(edgePoint, midPoint, midPoint);
			for (var i = 1; i < numOfStartJoinPoints; ++i)
			{
				points[index] = startJoinPointsProvider.GetPoint(edgePoint, points[index + 1], midPoint);
				--index;
			}
		}

		private void AddEndJoinPoints(Vector3[] points)
		{
			Vector3 edgePoint = points[points.Length - 1];

			var index = points.Length - 1 - numOfEndJoinPoints;
			Vector3 firstMidPoint = points[index - 1];
			for (var i = 0; i < numOfEndJoinPoints; ++i)
			{
				points[index] = endJoinPointsProvider.GetPoint(edgePoint, points[index - 1], firstMidPoint);
				++index;
			}
		}

		private void AddEndJoinPointsForTwo(Vector3[] points)
		{
			Vector3 edgePoint = points[points.Length - 1];

			var index = points.Length - 1 - numOfEndJoinPoints;
			Vector3 midPoint = points[0];
			points[index++] = endJoinPointsProvider.GetPoint(edgePoint, midPoint, midPoint);
			for (var i = 1; i < numOfEndJoinPoints; ++i)
			{
				points[index] = endJoinPointsProvider.GetPoint(edgePoint, points[index - 1], midPoint);
				++index;
			}
		}
	}
}
