using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class BindCurrencyBonusWindowCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.
                BindView<CurrencyBonusButton>().
                ToMediator<CurrencyBonusMediator>().
                ToMediator<HButtonSoundMediator>();

            mediationBinder.
                BindView<CurrencyBonusWindow>().
                ToMediator<CurrencyBonusWindowMediator>();
        }
    }
}
