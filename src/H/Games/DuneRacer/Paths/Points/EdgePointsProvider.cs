/*
 * Thins a sampled 3D curve to 2D points by keeping every ratio-th point plus the last one. A ratio
 * of 1, or an input no longer than ratio, copies every point. Zero or a negative ratio throws.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	public class EdgePointsProvider
	{
		private readonly int ratio;

		public EdgePointsProvider(int ratio)
		{
			this.ratio = ratio;
		}

		public Vector2[] GetPoints(Vector3[] points)
		{
			if (ratio < 1)
			{
				throw new ArgumentOutOfRangeException("Ratio should be positive. Givent: " + ratio);
			}

			if (ratio > 1 && points.Length > ratio)
			{
				// Example: 10 points at ratio 3 keep indices 0, 3 and 6, and the final slot takes
				// index 9.
				var numOfPoints = points.Length / ratio;
				var ratioPoints = new Vector2[numOfPoints + 1];
				for (var i = 0; i < numOfPoints; ++i)
				{
					ratioPoints[i] = points[ratio * i];
				}
				ratioPoints[ratioPoints.Length - 1] = points[points.Length - 1];
				return ratioPoints;
			}
			else
			{
				Vector2[] resultPoints = new Vector2[points.Length];
				for (var i = 0; i < points.Length; ++i)
				{
					resultPoints[i] = points[i];
				}
				return resultPoints;
			}
		}
	}
}
