/*
 * Attaches the currency bonus window mediator to each CurrencyBonusWindow view.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class BindCurrencyBonusWindowCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.
                BindView<CurrencyBonusWindow>().
                ToMediator<CurrencyBonusWindowMediator>();
        }
    }
}
