/*
 * The contract for reading leaderboard rows and setting the local player's score.
 */
using System.Collections.Generic;
using CalsaLio.Leaderboards.API.Data;

namespace CalsaLio.Leaderboards.API.Models
{
    public interface ILeaderboardModel
    {
        List<LeaderboardNodeData> Nodes { get; }
        void SetMyBestScore(long score, string nickname, int avatar);
    }
}
