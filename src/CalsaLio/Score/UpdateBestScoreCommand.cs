/*
 * Records the current score as the best score when it beats the stored best. Only then does it
 * send that best score, with the profile's nickname and avatar, to the leaderboard.
 */
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Profile;
using CalsaLio.Strange;

namespace CalsaLio.Score
{
    public class UpdateBestScoreCommand : HCommand
    {
        #region Fields

        [Inject]
        private IScoreModel score;

        [Inject]
        private ILeaderboardModel leaderboard;

        [Inject]
        private IProfileModel profile;

        #endregion


        #region Execution

        public override void Execute()
        {
            if (score.TryUpdateBestScore())
            {
                leaderboard.SetMyBestScore(score.BestScore, profile.Nickname, profile.Avatar);
            }
        }

        #endregion
    }
}
