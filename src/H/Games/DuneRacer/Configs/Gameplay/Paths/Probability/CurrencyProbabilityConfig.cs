/*
 * Currency probability asset; as on any ScriptableObject, the editor also calls Reset when the
 * asset is reset from the Inspector.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Probability
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Paths/Currency Probability", fileName = "Currency Probability")]
    public class CurrencyProbabilityConfig : ScriptableObject
    {
        public void Init()
        {
        }

        public void Reset()
        {
        }
    }
}
