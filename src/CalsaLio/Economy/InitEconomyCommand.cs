/*
 * A command that calls Init on the injected economy model when it is executed.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy
{
    public class InitEconomyCommand : HCommand
    {
        [Inject]
        private IEconomyModel economy;

        public override void Execute()
        {
            economy.Init();
        }
    }
}
