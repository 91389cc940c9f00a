/*
 * Per-game currency and duration, bracketed by StartGame and EndGame.
 */
namespace CalsaLio.Statistics.API
{
    public interface IGameplayStatistics
    {
        int AddedGameplayCurrency { get; set; }
        float LastGameDuration { get; }
        void StartGame();
        void EndGame();
    }
}
