/*
 * The count lives only in GameSave: each call reads it from HApi, and SetGames writes the whole
 * save back. Separate thresholds let death and finish offer a skip at different counts: with 3 on
 * death and 5 on finish, 4 failures allow only the death skip.
 */
using CalsaLio.API;
using H.Games.DuneRacer.Saves;

namespace H.Games.DuneRacer.Levels
{
    // Counts the failed games of the current level in GameSave.GamesBeforeSkip; skipping is offered after enough of them.
    public class SkipLevelController
    {
        private readonly int gamesBeforeSkipOnDeath;
        private readonly int gamesBeforeSkipOnFinish;

        public SkipLevelController(int gamesBeforeSkipOnDeath, int gamesBeforeSkipOnFinish)
        {
            this.gamesBeforeSkipOnDeath = gamesBeforeSkipOnDeath;
            this.gamesBeforeSkipOnFinish = gamesBeforeSkipOnFinish;
        }

        public bool CanSkipLevelOnDeath()
        {
            // Uses >=, so a threshold of 0 allows a skip even with no failures.
            return HApi.Gameplay.GetCustomSave<GameSave>().GamesBeforeSkip >= gamesBeforeSkipOnDeath;
        }

        public bool CanSkipLevelOnFinish()
        {
            return HApi.Gameplay.GetCustomSave<GameSave>().GamesBeforeSkip >= gamesBeforeSkipOnFinish;
        }

        public void AddFailedGame()
        {
            SetGames(HApi.Gameplay.GetCustomSave<GameSave>().GamesBeforeSkip + 1);
        }

        public void Reset()
        {
            SetGames(0);
        }

        private void SetGames(int games)
        {
            var save = HApi.Gameplay.GetCustomSave<GameSave>();
            save.GamesBeforeSkip = games;
            HApi.Gameplay.SetCustomSave(save);
        }
    }
}
