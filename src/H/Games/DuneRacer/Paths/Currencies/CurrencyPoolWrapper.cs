/*
 * Asset that creates the soft-currency pool from its inspector start size when the wrapper's Init
 * runs, and exposes it through Item.
 */
using H.Games.DuneRacer.Common.Wrappers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Currencies
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Currencies/Currency Pool", fileName = "Currency Pool")]
    public class CurrencyPoolWrapper : ScriptableObjectWrapper<CurrencyPool>
    {
        [SerializeField] private int startPoolSize;

        protected override void Init()
        {
            item = new CurrencyPool(startPoolSize);
        }
    }
}
