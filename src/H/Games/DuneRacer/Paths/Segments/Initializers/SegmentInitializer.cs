/*
 * Turns segment control points into a live pooled Segment. It samples a curve from the control
 * points at the configured density. The samples then go to the line renderer with join points
 * added and to the edge collider after thinning.
 */
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Points;

namespace H.Games.DuneRacer.Paths.Segments.Initializers
{
	public class SegmentInitializer : ISegmentInitializer
	{
		private readonly float density;
		private readonly SegmentPool segmentPool;
		private readonly EdgePointsProvider edgePointsProvider;
		private readonly LinePointsProvider linePointsProvider;

		public SegmentInitializer(EdgePointsProvider edgePointsProvider, LinePointsProvider linePointsProvider, SegmentPool segmentPool, float density)
		{
			this.edgePointsProvider = edgePointsProvider;
			this.linePointsProvider = linePointsProvider;
			this.segmentPool = segmentPool;
			this.density = density;
		}

		public Segment Init(SegmentData data)
		{
			Segment segment = segmentPool.FetchNext();
			var unityPoints = BeziersCurves.GetCurve(data.ControlPoints, density);
			// Both providers only read the shared sample array and build their results separately,
			// so neither call changes the other's input.
			segment.Init(linePointsProvider.GetPoints(unityPoints), edgePointsProvider.GetPoints(unityPoints));
			return segment;
		}
	}
}
