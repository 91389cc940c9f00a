/*
 * Ad slots for which a fullscreen ad can be requested.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdPlacement
    {
        Currency,
        Continue,
        Custom
    }
}
