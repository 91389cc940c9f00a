/*
 * Keeps the current score in memory and the best score in HPlayerPrefs under a per-game key. Both
 * setters dispatch their change signal after storing the value.
 */
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Score
{
    [UsedImplicitly]
    public class ScoreModel : IScoreModel
    {
        #region Fields

        private const string BEST_SCORE_KEY = nameof(CalsaLio) + "." + "Game" + "." + nameof(BestScore);

        private int currentScore;
        
        #endregion
        

        #region Signals

        [Inject]
        public OnCurrentScoreChangeSignal OnCurrentScoreChange { get; private set; }
        [Inject]
        public OnBestScoreChangeSignal OnBestScoreChange { get; private set; }
        
        #endregion


        #region Properties

        public int CurrentScore
        {
            get => currentScore;
            set
            {
                currentScore = value;
                OnCurrentScoreChange.Dispatch(value);
            }
        }
        
        public int BestScore
        {
            get => HPlayerPrefs.GetInt(GetBestScoreKey());
            // The setter is private, so the best score changes only through TryUpdateBestScore.
            private set
            {
                HPlayerPrefs.SetInt(GetBestScoreKey(), value);
                
                OnBestScoreChange.Dispatch(value);
            }
        }

        #endregion
        

        #region Methods

        public string GetBestScoreKey()
        {
            // Example: for a game named Foo the key is "CalsaLio.Game.BestScore_Foo", so each game
            // keeps its own best score.
            return BEST_SCORE_KEY + "_" + GameGroups.GameCtrl.instance.GetCurrentGameName();
        }
        
        public bool TryUpdateBestScore()
        {
            // The comparison is strictly greater. A current score of 120 over a best of 100 stores
            // 120, dispatches and returns true, while 100 against 100 returns false.
            if (CurrentScore > BestScore)
            {
                BestScore = CurrentScore;
                return true;
            }

            return false;
        }
        
        #endregion
    }
}
