/*
 * On click, dispatches GameRestartSignal, which returns the bottom menu to its Main state.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class ReplayButtonMediator : HButtonMediator<ReplayButton>
    {
        [Inject]
        private GameRestartSignal gameRestart;

        protected override void OnClick()
        {
            gameRestart.Dispatch();
        }
    }
}
