/*
 * Credits an injected amount straight to the economy model, bypassing HApi's statistics update. It
 * then creates and shows a currency bonus window built with that amount.
 */
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class CollectCurrencyBonusCommand : HCommand
    {
        [Inject]
        private int amount;

        [Inject]
        private IEconomyModel economy;

        [Inject]
        private WindowFactory windowFactory;

        public override void Execute()
        {
            economy.SoftCurrency += amount;

            windowFactory.
                CreateWindow<CurrencyBonusWindow, CurrencyBonusWindowConstructor>(new CurrencyBonusWindowConstructor(amount)).
                Show();
        }
    }
}
