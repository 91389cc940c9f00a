/*
 * On click, dispatches GamePauseSignal with false, which returns the bottom menu to Gameplay.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class ResumeButtonMediator : HButtonMediator<ResumeButton>
    {
        [Inject]
        private GamePauseSignal gamePause;

        protected override void OnClick()
        {
            gamePause.Dispatch(false);
        }
    }
}
