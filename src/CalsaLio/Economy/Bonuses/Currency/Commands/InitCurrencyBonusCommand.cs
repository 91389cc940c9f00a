/*
 * A StrangeIoC command that initializes the injected currency bonus model when it is executed.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class InitCurrencyBonusCommand : HCommand
    {
        [Inject]
        private ICurrencyBonusModel currencyBonus;

        public override void Execute()
        {
            currencyBonus.Init();
        }
    }
}
