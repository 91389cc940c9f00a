/*
 * Contract for checking and showing fullscreen ads per placement, with an optional finish callback
 * that can be dropped.
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    public interface IFullscreenAdsModel
    {
        bool IsAdReady(AdPlacement placement);
        void TryShowAd(AdPlacement placement, UnityAction<bool> onFinished = null);
        void ResetCallbacks();
    }
}
