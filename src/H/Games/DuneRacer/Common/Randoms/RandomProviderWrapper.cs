/*
 * An asset that creates its RandomProvider the first time Item is read, through the base wrapper's
 * lazy Init.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Common.Randoms
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Randoms/Random Provider", fileName = "Random Provider")]
    public class RandomProviderWrapper : ScriptableObjectWrapper<RandomProvider>
    {
        protected override void Init()
        {
            item = new RandomProvider();
        }
    }
}
