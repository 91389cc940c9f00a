/*
 * One object serves the gameplay, lifetime and economy statistics interfaces. The games-played and
 * retention-bonus counters are IntPP values with keys, read as int and written through Value.
 * Per-game currency and duration are kept in memory only. StartGame records the start time and
 * clears the currency. EndGame sets the duration and counts one more game.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Statistics
{
    [UsedImplicitly]
    public class GameStatistics : IGameplayStatistics, ILifetimeStatistics, IEconomyStatistics
    {
        #region Fields

        private readonly IntPP gamesPlayed = new IntPP("CalsaLio.Statistics.GamesPlayed", 0);
        private readonly IntPP retentionBonusesClaimed = new IntPP("CalsaLio.Statistics.RetentionBonusesClaimed", 0);

        /// <summary>
        /// A realtimeSinceStartup value in seconds that ignores Time.timeScale. It stays 0 until
        /// StartGame is called.
        /// </summary>
        private float gameStartTime;

        #endregion


        #region Properties

        public int AddedGameplayCurrency { get; set; }

        public float LastGameDuration { get; private set; }

        public int GamesPlayed => gamesPlayed;

        public int RetentionBonusesClaimed
        {
            get => retentionBonusesClaimed;
            set => retentionBonusesClaimed.Value = value;
        }

        #endregion


        #region Game

        public void StartGame()
        {
            gameStartTime = Time.realtimeSinceStartup;
            AddedGameplayCurrency = 0;
        }

        public void EndGame()
        {
            // Example: a start at 12.5 and an end at 72.5 gives 60 seconds. Pauses that set
            // timeScale to 0 are still counted.
            LastGameDuration = Time.realtimeSinceStartup - gameStartTime;
            gamesPlayed.Value++;
        }

        #endregion
    }
}
