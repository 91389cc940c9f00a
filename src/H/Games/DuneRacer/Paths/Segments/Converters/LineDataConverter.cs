/*
 * Turns line data into two control points: the start, and a point Length further along x at the
 * same height and depth.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	public class LineDataConverter : ISegmentDataConverter<LineData>
	{
		public SegmentData Convert(Vector3 start, LineData data)
		{
			var controlPoints = new Vector3[] { start, start + (Vector3.right * data.Length) };
			var segmentData = new SegmentData();
			segmentData.ControlPoints = controlPoints;
			return segmentData;
		}
	}
}
