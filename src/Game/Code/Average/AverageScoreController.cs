/*
 * Tracks a running score total and game count in the given data object, and derives an integer
 * average from them. Each recorded game can be undone by a matching continue.
 */
using UnityEngine;

namespace Game.Code.Average
{
    public class AverageScoreController
    {
        private readonly AverageScoreData data;

        public AverageScoreController(AverageScoreData data)
        {
            this.data = data;
        }

        public AverageScoreData Data => data;

        /// <summary>
        /// Integer division truncates: a total of 250 over 3 games gives 83. With zero games the
        /// result is 0, which avoids dividing by zero.
        /// </summary>
        public int AverageScore => data.GamesCount > 0 ? data.TotalScore / data.GamesCount : 0;

        public void ProcessGameEnded(int score)
        {
            data.TotalScore += score;
            data.GamesCount++;
        }

        /// <summary>
        /// Reverses ProcessGameEnded for the same score. For example, ending at 100 gives total 100
        /// and count 1; continuing returns to 0 and 0; ending again at 150 gives 150 and 1.
        /// </summary>
        public void ProcessGameContinued(int score)
        {
            data.TotalScore -= score;
            data.GamesCount--;
        }
    }
}
