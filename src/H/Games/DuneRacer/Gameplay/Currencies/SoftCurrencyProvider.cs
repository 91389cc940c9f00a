
/*
 * Rolls Random.value against the chance data.Probability gives at the part's start x; on success
 * it fetches one pooled currency per offset and places it at the part's midpoint plus that offset.
 */
using H.Games.DuneRacer.Paths.Currencies;
using H.Games.DuneRacer.Paths.Parts;


using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Currencies
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Currencies/Currency Provider", fileName = "Currency Provider")]
    public class SoftCurrencyProvider : ScriptableObject
    {
        [SerializeField]
        private CurrencyPoolWrapper currencyPoolWrapper;

        public void TrySpawnCurrencies(SoftCurrencyData data, Part part)
        {
            var probability = Random.value;
            // A chance of 0.3 spawns when the roll is below 0.3; a chance of zero or less never
            // spawns.
            if (probability < data.Probability.GetValue(part.Start.x))
            {
                SpawnCurrencies(data, part);
            }
        }

        private void SpawnCurrencies(SoftCurrencyData data, Part part)
        {
            foreach (var position in data.Positions)
            {
                var currency = currencyPoolWrapper.Item.FetchNext();
                currency.transform.position = (part.Start + part.End) / 2f + position;
            }
        }
    }
}
