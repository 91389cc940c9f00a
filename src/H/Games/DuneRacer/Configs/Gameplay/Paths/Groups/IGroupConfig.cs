/*
 * Read-only access to a part group's number, interval and maximum run.
 */
namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Groups
{
    public interface IGroupConfig
    {
        int Group { get; }
        int Interval { get; }
        int MaxCount { get; }
    }
}
