/*
 * On click, asks the fullscreen ads model to show the Continue ad. The continue signal is
 * dispatched only when the ad reports a reward.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
    public class ContinueButtonMediator : HButtonMediator<ContinueButton>
    {
        [Inject]
        private IFullscreenAdsModel fullscreenAdsModel;

        [Inject]
        private GameContinueSignal gameContinue;

        protected override void OnClick()
        {
            fullscreenAdsModel.TryShowAd(AdPlacement.Continue, OnAdFinished);
        }

        private void OnAdFinished(bool isRewarded)
        {
            // An ad that finishes unrewarded or fails dispatches nothing.
            if (isRewarded)
            {
                gameContinue.Dispatch();
            }
        }
    }
}
