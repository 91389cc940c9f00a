/*
 * On click, dispatches GamePauseSignal with true, which the bottom menu turns into the Pause
 * state.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class PauseButtonMediator : HButtonMediator<PauseButton>
    {
        [Inject]
        private GamePauseSignal gamePause;

        protected override void OnClick()
        {
            gamePause.Dispatch(true);
        }
    }
}
