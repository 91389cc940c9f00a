/*
 * Binds LeaderboardNodeView to LeaderboardNodeMediator, so every registered node view gets that
 * mediator.
 */
using CalsaLio.Leaderboards.Implementation.Mediators;
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Strange;

namespace CalsaLio.Leaderboards.ContextBinding
{
    public class BindLeaderboardsWindowCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.
                BindView<LeaderboardNodeView>().
                ToMediator<LeaderboardNodeMediator>();
        }
    }
}
