/*
 * Prepares a CurrencyBonusWindow before it is shown. It keeps the amount given at construction,
 * then in Construct passes it to Build along with the economy model's soft-currency icon and the
 * visuals config. Both injected services must be set before Construct runs.
 */
using CalsaLio.Config;
using CalsaLio.Windows.Factory;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency
{
	public class CurrencyBonusWindowConstructor : IWindowConstructor<CurrencyBonusWindow>
	{
		[Inject]
		private IConfigService configService;
		[Inject]
		private IEconomyModel economyModel;

		private readonly int amount;

		public CurrencyBonusWindowConstructor(int amount)
		{
			this.amount = amount;
		}

		public void Construct(CurrencyBonusWindow window)
		{
			CurrencyBonusVisualsConfig visualsConfig = configService.GetConfig<CurrencyBonusVisualsConfig>();
			UnityEngine.Sprite currencyIcon = economyModel.SoftCurrencyIcon;
			window.Build(amount, currencyIcon, visualsConfig);
		}
	}
}
