/*
 * Command that calls Init on the injected retention bonus model and does nothing else.
 */
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Commands
{
	public class InitRetentionBonusCommand : HCommand
	{
		[Inject]
		private IRetentionBonusModel retentionBonus;

		public override void Execute()
		{
			retentionBonus.Init();
		}
	}
}
