/*
 * Formats the best score with a pattern set in the inspector, and the default pattern turns 42
 * into "Best 42".
 */
using CalsaLio.GameplayUI.Score;
using UnityEngine;

namespace CalsaLio.Score
{
    public class BestScoreView : ScoreView
    {
        #region Fields

        [SerializeField]
        private string bestScorePattern = "Best {0:0}";

        #endregion
        

        #region Public

        public void SetScore(int score)
        {
            string text = string.Format(bestScorePattern, score);
            SetText(text);
        }

        #endregion
    }
}
