/*
 * A command that gets the retention bonus icon from the injected bonus data, using the economy
 * model. It wraps the icon in a window constructor, then creates the retention bonus window
 * through the factory and shows it.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Commands
{
    public class ShowRetentionBonusWindowCommand : HCommand
    {
        [Inject]
        private IBonusData bonusData;

        [Inject]
        private IEconomyModel economy;

        [Inject]
        private WindowFactory windowFactory;

        public override void Execute()
        {
            windowFactory.
                CreateWindow<RetentionBonusWindow, RetentionBonusWindowConstructor>(new RetentionBonusWindowConstructor(bonusData.GetIcon(economy))).
                Show();
        }
    }
}
