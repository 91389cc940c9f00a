/*
 * Turns slope data into six control points: three level with the start and three level with the
 * end. The end sits Length along x and Height along y from the start.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	public class SSlopeDataConverter : ISegmentDataConverter<SSlopeData>
	{
		public SegmentData Convert(Vector3 start, SSlopeData data)
		{
			var end = CalculateEnd(start, data);
			float deltaX = end.x - start.x;
			SegmentData segmentData = new SegmentData();
			// Example: start (0,0), Length 10, Height 3 and Stiffness 0.4 give x values 0, 2 and 4
			// at height 0, then 6, 8 and 10 at height 3.
			segmentData.ControlPoints = new Vector3[] {
				start,
				start + Vector3.right * deltaX * data.Stiffness * 0.5f,
				start + Vector3.right * deltaX * data.Stiffness,

				end + Vector3.left * deltaX * data.Stiffness,
				end + Vector3.left * deltaX * data.Stiffness * 0.5f,
				end
			};
			return segmentData;
		}

		private Vector3 CalculateEnd(Vector3 start, SSlopeData data)
		{
			return start + (Vector3.right * data.Length) + (Vector3.up * data.Height);
		}
	}
}
