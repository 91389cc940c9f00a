/*
 * Turns corner data into three control points. The first is the start and the last is an end
 * Length along x and Height along y from it. The mid point sits at the lower of the two heights,
 * and its x moves from the centre toward the higher end's x as Stiffness grows.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	public class CornerDataConverter : ISegmentDataConverter<CornerData>
	{
		public SegmentData Convert(Vector3 start, CornerData data)
		{
			var end = CalculateEnd(start, data);
			var mid = CalculateMid(start, end, data);
			SegmentData segmentData = new SegmentData();
			segmentData.ControlPoints = new Vector3[] { start, mid, end };
			return segmentData;
		}

		private Vector3 CalculateEnd(Vector3 start, CornerData data)
		{
			return start + (Vector3.right * data.Length) + (Vector3.up * data.Height);
		}

		private Vector3 CalculateMid(Vector3 start, Vector3 end, CornerData data)
		{
			var y = Mathf.Min(start.y, end.y);

			float deltaX = end.x - start.x;
			if (start.y < end.y)
			{
				// Example: start (0,0), Length 10, Height 4 and Stiffness 0.5 give end (10,4) and
				// mid (7.5,0). Equal heights take the falling branch and shift toward the start.
				float x = start.x + (deltaX * 0.5f) + deltaX * 0.5f * data.Stiffness;
				return new Vector3(x, y, start.z);
			}
			else
			{
				float x = start.x + (deltaX * 0.5f) - deltaX * 0.5f * data.Stiffness;
				return new Vector3(x, y, start.z);
			}
		}
	}
}
