/*
 * Asset that assembles a SegmentInitializer from a density value and three wrapper assets: the
 * segment pool, the edge points provider and the line points provider. Each must be assigned
 * because its Item is read here.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Paths.Points;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Initializers
{
	[CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Segments/Initializers/Segment Initializer", fileName = "Segment Initializer")]
	public class SegmentInitializerWrapper : ScriptableObjectWrapper<SegmentInitializer>
	{
		[SerializeField] private float density;

		[SerializeField] private SegmentPoolWrapper segmentPoolWrapper;
		[SerializeField] private EdgePointsProviderWrapper edgePointsProviderWrapper;
		[SerializeField] private LinePointsProviderWrapper linePointsProviderWrapper;

		protected override void Init()
		{
			item = new SegmentInitializer(edgePointsProviderWrapper.Item, linePointsProviderWrapper.Item, segmentPoolWrapper.Item, density);
		}
	}
}
