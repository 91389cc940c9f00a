/*
 * A serializable leaderboard row. IsMyNode marks the local player's entry.
 */
using System;

namespace CalsaLio.Leaderboards.API.Data
{
    [Serializable]
    public class LeaderboardNodeData
    {
        public string Nickname;
        public long Score;
        public int Avatar;
        public bool IsMyNode;
    }
}
