/*
 * Asset that creates the SegmentPool with the inspector's startPoolSize, passed to the base pool
 * as its starting size.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Segments/Segment Pool", fileName = "Segment Pool")]
    public class SegmentPoolWrapper : ScriptableObjectWrapper<SegmentPool>
    {
		[SerializeField] private int startPoolSize;

		protected override void Init()
		{
			item = new SegmentPool(startPoolSize);
		}
    }
}
