/*
 * The contract for the current and best scores and a best-score change signal.
 */
namespace CalsaLio.Score
{
    public interface IScoreModel
    {
        OnBestScoreChangeSignal OnBestScoreChange { get; }
        int CurrentScore { get; set; }
        int BestScore { get; }
        bool TryUpdateBestScore();
    }
}
