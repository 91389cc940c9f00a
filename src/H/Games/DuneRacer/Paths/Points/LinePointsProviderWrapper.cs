/*
 * Asset that builds a LinePointsProvider from the join counts set in the inspector and two
 * join-provider assets. Both assets must be assigned because their Item is read here. The same
 * asset may serve both ends.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
	[CreateAssetMenuAttribute(menuName = "Dorrania/Wrappers/Paths/Points/Line Points Provider", fileName = "Line Points Provider")]
	public class LinePointsProviderWrapper : ScriptableObjectWrapper<LinePointsProvider>
	{
		[SerializeField] private int numOfStartJoinPoints;
		[SerializeField] private int numOfEndJoinPoints;

		[SerializeField] private JoinPointsProviderWrapper startJoinPointsProviderWrapper;
		[SerializeField] private JoinPointsProviderWrapper endJoinPointsProviderWrapper;

		protected override void Init()
		{
			item = new LinePointsProvider(startJoinPointsProviderWrapper.Item, endJoinPointsProviderWrapper.Item, numOfStartJoinPoints, numOfEndJoinPoints);
		}
	}
}
