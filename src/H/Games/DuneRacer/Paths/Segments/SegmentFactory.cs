/*
 * Factory for Segment items that takes its pool from the SegmentPoolWrapper asset set in the
 * inspector.
 */
using H.Games.DuneRacer.Common.Factories;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments
{
	public class SegmentFactory : BaseItemFactory<Segment>
	{
		[SerializeField] private SegmentPoolWrapper segmentPoolWrapper;

		protected override IItemPool<Segment> GetItemPool()
		{
			return segmentPoolWrapper.Item;
		}
	}
}
