/*
 * Decides once, when the mediator registers, whether the soft currency icon is shown. It reads
 * shouldHideSoftCurrency from the economy config of the selected game type, then either hides the
 * view or gives it a sprite from the economy model. A later config change does not run the check
 * again.
 */
using CalsaLio.Config;
using CalsaLio.Economy.Train;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Economy.Currency
{
    public class SoftCurrencyIconMediator : HMediator<SoftCurrencyIcon>
    {
        [Inject]
        private IEconomyModel economy;

        [Inject]
        private IConfigService configService;

        public override void OnRegister()
        {
            // Stays false for a game type with no case below, so the icon is shown there.
            bool shouldHideSoftCurrency = false;
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    shouldHideSoftCurrency = configService.GetConfig<CalsaLio.Economy.Train.EconomyConfig>
                        ().shouldHideSoftCurrency;
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    shouldHideSoftCurrency = configService.GetConfig<CalsaLio.Economy.Highway.EconomyConfig>
                        ().shouldHideSoftCurrency;
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    shouldHideSoftCurrency = configService.GetConfig<CalsaLio.Economy.HillRacer.EconomyConfig>
                        ().shouldHideSoftCurrency;
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    shouldHideSoftCurrency = configService.GetConfig<CalsaLio.Economy.AirTraffic.EconomyConfig>
                        ().shouldHideSoftCurrency;
                    break;
            }
            if (shouldHideSoftCurrency)
            {
                View.Hide();
            }
            else
            {
                // The view's UseHighResolution flag chooses between the high-res and the regular
                // soft currency sprite.
                Sprite icon = View.UseHighResolution ? economy.SoftCurrencyHighResIcon : economy.SoftCurrencyIcon;
                View.SetIcon(icon);
            }
        }
    }
}
