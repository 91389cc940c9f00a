/*
 * A read-only total of games played.
 */
namespace CalsaLio.Statistics.API
{
    public interface ILifetimeStatistics
    {
        int GamesPlayed { get; }
    }
}
