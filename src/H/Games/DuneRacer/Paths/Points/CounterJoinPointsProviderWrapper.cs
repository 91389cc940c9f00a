/*
 * Asset that creates a CounterJoinPointsProvider in Init and exposes it through the
 * JoinPointsProviderWrapper base.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Points
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Points/Counter Join Points Provider", fileName = "Counter Join Points Provider")]
    public class CounterJoinPointsProviderWrapper : JoinPointsProviderWrapper
    {
        protected override void Init()
        {
            item = new CounterJoinPointsProvider();
        }
    }
}
