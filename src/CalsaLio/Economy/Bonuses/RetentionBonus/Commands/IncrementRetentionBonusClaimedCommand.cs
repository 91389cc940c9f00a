/*
 * Command that adds one to the count of claimed retention bonuses kept in the economy statistics.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Commands
{
	public class IncrementRetentionBonusClaimedCommand : HCommand
	{
		[Inject]
		private IEconomyStatistics economyStatistics;

		public override void Execute()
		{
			economyStatistics.RetentionBonusesClaimed++;
		}
	}
}
