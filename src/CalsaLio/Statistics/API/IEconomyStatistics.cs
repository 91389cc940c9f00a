/*
 * A read-write count of claimed retention bonuses.
 */
namespace CalsaLio.Statistics.API
{
    public interface IEconomyStatistics
    {
        int RetentionBonusesClaimed { get; set; }
    }
}
