// Stand-in for the ads SDK: every ad is ready, and a shown ad completes and rewards at once.
using CalsaLio.Ads.API.Data;
using CalsaLio.Utils.Extensions;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    /// <summary>
    /// Serves both the fullscreen ads and ads-enabled interfaces; CoreContext binds one instance to
    /// both.
    /// </summary>
    [UsedImplicitly]
    public class AdsModel : IFullscreenAdsModel, IAdsEnabledModel
    {
        #region Fields

        private const string ADS_ENABLED_KEY = "CalsaLio.Ads.AreAdsEnabled";

        private UnityAction<bool> onAdFinished;

        [Inject]
        private AdRewardedSignal onRewarded;

        #endregion


        #region Ads enabled

        /// <summary>
        /// Reads the stored flag with a default of 1, so ads count as enabled until
        /// EnableAds(false) stores 0.
        /// </summary>
        public bool AreAdsEnabled => HPlayerPrefs.GetInt(ADS_ENABLED_KEY, 1) == 1;

        public void EnableAds(bool isEnabled)
        {
            HPlayerPrefs.SetInt(ADS_ENABLED_KEY, isEnabled ? 1 : 0);
        }

        #endregion


        #region Fullscreen ads

        public bool IsAdReady(AdPlacement placement)
        {
            return true;
        }

        public void TryShowAd(AdPlacement placement, UnityAction<bool> onFinished = null)
        {
            Debug.Log("[Ads] Rewarded ad shown: " + placement);

            // The reward signal is dispatched before the finish callback runs, and both happen
            // within this call.
            onAdFinished = onFinished;
            onRewarded.Dispatch(placement);
            FinishAd(true);
        }

        public void ResetCallbacks()
        {
            onAdFinished = null;
        }

        private void FinishAd(bool isRewarded)
        {
            // The field is cleared before the callback runs, so a callback that starts another ad
            // keeps its new callback instead of having it wiped.
            UnityAction<bool> callback = onAdFinished;
            onAdFinished = null;
            callback.Dispatch(isRewarded);
        }

        #endregion
    }
}
