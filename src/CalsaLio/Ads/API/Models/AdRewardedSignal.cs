/*
 * Signal carrying the placement of an ad that granted its reward.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Ads.API.Models
{
    public class AdRewardedSignal : HSignal<AdPlacement>
    {
    }
}
