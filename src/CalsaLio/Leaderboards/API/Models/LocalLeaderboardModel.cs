// Stand-in for the online leaderboard service: the board is kept locally, in the player prefs of the current game.
using System;
using System.Collections.Generic;
using CalsaLio.Leaderboards.API.Data;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Leaderboards.API.Models
{
    /// <summary>
    /// Each game gets its own board under a separate key.
    /// </summary>
    [UsedImplicitly]
    public class LocalLeaderboardModel : ILeaderboardModel
    {
        private const string BOARD_KEY = "CalsaLio.Leaderboards.Board";

        /// <summary>
        /// The key ends with the current game's name, so switching games switches boards.
        /// </summary>
        private static string BoardKey => BOARD_KEY + "_" + GameGroups.GameCtrl.instance.GetCurrentGameName();

        /// <summary>
        /// Every read deserializes the stored board again and returns a new list. With no saved
        /// board, it returns an empty list.
        /// </summary>
        public List<LeaderboardNodeData> Nodes => HPlayerPrefs.HasKey(BoardKey)
            ? JsonUtility.FromJson<Board>(HPlayerPrefs.GetString(BoardKey)).nodes
            : new List<LeaderboardNodeData>();

        /// <summary>
        /// Replaces any previous own entry with the given score, even a lower one, then sorts by
        /// score in descending order. Example: with rows 50 and 30 (own) and a new score of 40, the
        /// board becomes 50 then 40.
        /// </summary>
        public void SetMyBestScore(long score, string nickname, int avatar)
        {
            Board board = new Board { nodes = Nodes };
            board.nodes.RemoveAll(q => q.IsMyNode);
            board.nodes.Add(new LeaderboardNodeData { Nickname = nickname, Score = score, Avatar = avatar, IsMyNode = true });
            board.nodes.Sort((a, b) => b.Score.CompareTo(a.Score));

            HPlayerPrefs.SetString(BoardKey, JsonUtility.ToJson(board));
        }

        /// <summary>
        /// Exists because JsonUtility cannot serialize a list at the top level.
        /// </summary>
        [Serializable]
        private class Board
        {
            public List<LeaderboardNodeData> nodes = new List<LeaderboardNodeData>();
        }
    }
}
