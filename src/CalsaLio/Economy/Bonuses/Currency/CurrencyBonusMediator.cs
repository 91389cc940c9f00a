/*
 * Drives the currency bonus button. It hides the button at registration, on game restart and after
 * a collect, and shows it when the model reports the bonus ready and a Currency ad is loaded. The
 * shown amount is the larger of the configured amount and, when double mode is on for the selected
 * game, the currency earned this gameplay. A click shows the ad if it is still ready and then
 * hides the button. OnRemove detaches the three listeners that OnRegister added.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Statistics.API;
using CalsaLio.Strange;
using GameGroups;

namespace CalsaLio.Economy.Bonuses.Currency
{
	public class CurrencyBonusMediator : HButtonMediator<CurrencyBonusButton>
	{
		[Inject]
		private ICurrencyBonusModel currencyBonus;
		[Inject]
		private IFullscreenAdsModel fullscreenAdsModel;
		[Inject]
		private IGameplayStatistics gameplayStatistics;
		[Inject]
		private IConfigService configService;
		[Inject]
		private GameRestartSignal gameRestart;

		public override void OnRegister()
		{
			base.OnRegister();

            gameRestart.AddListener(View.Hide);

            currencyBonus.OnCollect.AddListener(OnCollectBonus);
            currencyBonus.OnStatusChanged.AddListener(RefreshView);

            // Starts hidden, so the button appears only after the model dispatches a ready status.
            View.Hide();
		}

		private void OnCollectBonus(int amount)
		{
			View.Hide();
		}

		private void RefreshView(bool isEnabled)
		{
            if (isEnabled && fullscreenAdsModel.IsAdReady(AdPlacement.Currency))
            {
                bool doubleBonusEnabled = false;

                // Only these four game types set the flag; any other selection leaves it false, so
                // the configured amount is shown.
                switch(GameGroups.GameCtrl.instance.SelectGameNumber)
                {
                    case (int)GameGroupGameType.Train:
                        doubleBonusEnabled = configService.GetConfig<Train.CurrencyBonusConfig>().IsDoubleModeEnabled;
                        break;

                    case (int)GameGroupGameType.Highway:
                        doubleBonusEnabled = configService.GetConfig<Highway.CurrencyBonusConfig>().IsDoubleModeEnabled;
                        break;

                    case (int)GameGroupGameType.HillRacer:
                        doubleBonusEnabled = configService.GetConfig<HillRacer.CurrencyBonusConfig>().IsDoubleModeEnabled;
                        break;

                    case (int)GameGroupGameType.AirTraffic:
                        doubleBonusEnabled = configService.GetConfig<AirTraffic.CurrencyBonusConfig>().IsDoubleModeEnabled;
                        break;
                }

                // Zero when double mode is off, which makes ShowView fall back to the configured
                // amount.
                int collectedAmount = doubleBonusEnabled ? gameplayStatistics.AddedGameplayCurrency : 0;

                ShowView(currencyBonus.Amount, collectedAmount);
            }
            else
            {
                View.Hide();
            }
		}

		private void ShowView(int configAmount, int collectedAmount)
		{
			// A tie shows the plain amount: config 50 with 50 collected shows 50 via Show, while
			// 80 collected shows 80 with the double-bonus look.
			if (configAmount >= collectedAmount)
			{
				View.Show(configAmount);
			}
			else
			{
				View.ShowWithDoubleBonus(collectedAmount);
			}
		}

		protected override void OnClick()
		{
			if (fullscreenAdsModel.IsAdReady(AdPlacement.Currency))
			{
				fullscreenAdsModel.TryShowAd(AdPlacement.Currency);
			}

			// Hides whether or not an ad was ready, so a tap always removes the button.
			View.Hide();
		}

		public override void OnRemove()
		{
			base.OnRemove();

            gameRestart.RemoveListener(View.Hide);

            currencyBonus.OnCollect.RemoveListener(OnCollectBonus);
            currencyBonus.OnStatusChanged.RemoveListener(RefreshView);
        }
	}
}
