/*
 * Builds four control points from the start and the data's absolute End. One handle leaves the
 * start along a unit x vector rotated by StartAngle, and another leaves the end along a unit
 * minus-x vector rotated by EndAngle. Each rotated vector is scaled by the start-to-end distance
 * times Stiffness times 0.5, which gives 5 for ends 10 apart at Stiffness 1.
 */
using H.Games.DuneRacer.Extensions;
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
	public class CurveDataConverter : ISegmentDataConverter<CurveData>
	{
		public SegmentData Convert(Vector3 start, CurveData data)
		{
			Vector3 end = data.End;
			var magnitude = (end - start).magnitude;
			Vector3 controlPoint1 = start + (Vector3)Vector2.right.GetRotated(data.StartAngle) * magnitude * data.Stiffness * 0.5f;
			Vector3 controlPoint2 = end + (Vector3)Vector2.left.GetRotated(data.EndAngle) * magnitude * data.Stiffness * 0.5f;
			var segmentData = new SegmentData();
			segmentData.ControlPoints = new Vector3[] { start, controlPoint1, controlPoint2, end };
			return segmentData;
		}
	}
}
