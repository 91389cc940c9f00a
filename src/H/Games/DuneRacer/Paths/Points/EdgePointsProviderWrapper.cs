/*
 * Asset that builds an EdgePointsProvider from the ratio set in the inspector; GetPoints throws
 * unless that ratio is at least 1.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	[CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Points/Edge Points Provider", fileName = "Edge Points Provider")]
	public class EdgePointsProviderWrapper : ScriptableObjectWrapper<EdgePointsProvider>
	{
		[SerializeField] private int ratio;

		protected override void Init()
		{
			item = new EdgePointsProvider(ratio);
		}
	}
}
