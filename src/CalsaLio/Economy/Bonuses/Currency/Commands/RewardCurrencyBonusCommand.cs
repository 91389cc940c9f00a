/*
 * A StrangeIoC command that collects the currency bonus, but only when the injected ad placement
 * is Currency. Any other placement does nothing.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class RewardCurrencyBonusCommand : HCommand
    {
        [Inject]
        private AdPlacement placement;

        [Inject]
        private ICurrencyBonusModel currencyBonus;

        public override void Execute()
        {
            if (placement == AdPlacement.Currency)
            {
                currencyBonus.Collect();
            }
        }
    }
}
