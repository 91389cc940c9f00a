/*
 * Pool of Segment components whose hooks toggle the GameObject: Init and CleanUp leave an item
 * inactive, and SetUp activates it. CleanUp also restores the state reused segments start from:
 * world position zero, the Path layer, Grounded true, the 2D collider enabled and local z zero.
 */
using H.Games.DuneRacer.Common.Factories;
using H.Games.DuneRacer.Utilities;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments
{
	public class SegmentPool : BaseItemPool<Segment>
	{
		public SegmentPool(int startPoolSize) : base(startPoolSize)
		{
		}

		protected override void Init(Segment item)
		{
			base.Init(item);
			item.gameObject.SetActive(false);
		}

		protected override void SetUp(Segment item)
		{
			base.SetUp(item);
			item.gameObject.SetActive(true);
		}

		protected override void CleanUp(Segment item)
		{
			item.transform.position = Vector3.zero;
			item.gameObject.SetActive(false);
			item.gameObject.layer = LayersManager.Path;
			item.Grounded = true;

			CleanUpCollider(item);
			CleanUpLocalPosition(item);
		}

		private void CleanUpLocalPosition(Segment item)
		{
			var localPosition = item.transform.localPosition;
			localPosition.z = 0;
			item.transform.localPosition = localPosition;
		}

		private void CleanUpCollider(Segment item)
		{
			item.GetComponent<Collider2D>().enabled = true;
		}
	}
}
