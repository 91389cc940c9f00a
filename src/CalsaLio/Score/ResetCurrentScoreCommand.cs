/*
 * Sets the current score to zero, which dispatches the current-score signal and leaves the stored
 * best score untouched.
 */
using CalsaLio.Strange;
using CalsaLio.Utils;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;

namespace CalsaLio.Score
{
    public class ResetCurrentScoreCommand : HCommand
    {
        #region Fields

        [Inject]
        private IScoreModel score;

        #endregion
        
        
        #region Execution

        public override void Execute()
        {
            score.CurrentScore = 0;
        }
        
        #endregion
    }
}
