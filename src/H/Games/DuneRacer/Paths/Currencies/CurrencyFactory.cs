/*
 * Points the base factory at the soft-currency pool held by the currency pool wrapper set in the
 * inspector; this class adds only that lookup.
 */
using H.Games.DuneRacer.Common.Factories;
using H.Games.DuneRacer.Gameplay.Currencies;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Currencies
{
    public class CurrencyFactory : BaseItemFactory<SoftCurrencyController>
    {
        [SerializeField] private CurrencyPoolWrapper currencyPoolWrapper;

        protected override IItemPool<SoftCurrencyController> GetItemPool()
        {
            return currencyPoolWrapper.Item;
        }
    }
}
