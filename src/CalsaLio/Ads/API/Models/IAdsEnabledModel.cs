/*
 * Contract for reading and persisting whether ads are enabled.
 */
namespace CalsaLio.Ads.API.Models
{
    public interface IAdsEnabledModel
    {
        bool AreAdsEnabled { get; }
        void EnableAds(bool isEnabled);
    }
}
