/*
 * Asset usable wherever a JoinPointsProviderWrapper is expected; it yields a
 * MiddleJoinPointsProvider and has no inspector settings.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	[CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Points/Middle Join Points Provider", fileName = "Middle Join Points Provider")]
	public class MiddleJoinPointsProviderWrapper : JoinPointsProviderWrapper
	{
		protected override void Init()
		{
			item = new MiddleJoinPointsProvider();
		}
	}
}
