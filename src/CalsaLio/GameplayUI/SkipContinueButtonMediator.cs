/*
 * On click, dispatches GameOverSignal. This turns down the continue offer and shows the game-over
 * menu.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class SkipContinueButtonMediator : HButtonMediator<SkipContinueButton>
    {
        [Inject]
        private GameOverSignal gameOver;

        protected override void OnClick()
        {
            gameOver.Dispatch();
        }
    }
}
