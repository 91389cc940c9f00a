/*
 * Fills one leaderboard row view from the node at the view's Index, resolving its avatar through
 * the factory. Views whose index falls past the end of the board are hidden.
 */
using System.Collections.Generic;
using CalsaLio.Leaderboards.API.Data;
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Profile.Avatars;
using CalsaLio.Strange;

namespace CalsaLio.Leaderboards.Implementation.Mediators
{
    public class LeaderboardNodeMediator : HMediator<LeaderboardNodeView>
    {
        [Inject]
        private ILeaderboardModel leaderboard;

        [Inject]
        private AvatarsFactory avatarsFactory;

        public override void OnRegister()
        {
            // Nodes deserializes the board on each access, so it is read once into a local here.
            List<LeaderboardNodeData> nodes = leaderboard.Nodes;
            if (View.Index < nodes.Count)
            {
                LeaderboardNodeData data = nodes[View.Index];
                View.Refresh(data, avatarsFactory.GetAvatar(data.Avatar));
            }
            else
            {
                View.gameObject.SetActive(false);
            }
        }
    }
}
