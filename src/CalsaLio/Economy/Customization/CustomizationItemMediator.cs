/*
 * Connects a customization item button to the economy and bonuses models. On register it listens
 * to the button's initialization, to the economy's unlock, activation and unlock-failure events,
 * and to changes in the selected game type's economy config; OnRemove undoes the same set. Each
 * refresh reads price, icon, unlock state, active item and bonus membership from the models and
 * pushes them into the view. A click asks the economy to activate the item unless a rule below
 * blocks it.
 */
using CalsaLio.API;
using CalsaLio.Audio.API;
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Train;
using CalsaLio.Strange;
using CalsaLio.Utils;
using System;
using UnityEngine.Events;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationItemMediator : HButtonMediator<CustomizationItemButton>
    {
        [Inject]
        private IEconomyModel economy;

        [Inject]
        private IBonusesModel bonusesModel;

        [Inject]
        private IConfigService configService;

        [Inject]
        private IAudioPlayerModel audioPlayer;

        public override void OnRegister()
        {
            base.OnRegister();

            View.OnInitialization += OnViewInitialization;
            economy.OnCustomizationUnlocked.AddListener(OnCustomizationItemUnlocked);
            economy.OnCustomizationActivated.AddListener(OncustomizationItemActivated);
            economy.OnCustomizationUnlockFailed.AddListener(OnCustomizationItemUnlockFailed);
            // Only the config of the selected game type is watched; a game type with no case
            // subscribes to none.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    configService.GetConfig<CalsaLio.Economy.Train.EconomyConfig>().OnChanged += OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    configService.GetConfig<CalsaLio.Economy.Highway.EconomyConfig>().OnChanged += OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    configService.GetConfig<CalsaLio.Economy.HillRacer.EconomyConfig>().OnChanged += OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    configService.GetConfig<CalsaLio.Economy.AirTraffic.EconomyConfig>().OnChanged += OnConfigUpdate;
                    break;
            }
        }
        private void OnConfigUpdate(AbstractConfig config)
        {
            // A config change reruns the full refresh with the button's own ID, so price and
            // unlock state follow the new config.
            OnViewInitialization(View.ID);
        }


        /// <summary>
        /// Runs through OnInitialization once the constructor has set the ID, and again on each
        /// config change.
        /// </summary>
        private void OnViewInitialization(CustomizationID customizationId)
        {
            CustomizationItemData itemData = economy.GetCustomizationItem(customizationId);
            UnityEngine.Sprite icon = economy.GetCustomizationIcon(customizationId);
            // SetView resets the bonus panel through IsUnlocked, so SetRetentionBonusStatus must
            // come after it.
            View.SetView(icon, itemData.price, economy.IsCustomizationItemUnlocked(customizationId));

            string activeItemID = economy.GetActiveCustomizationItemID(customizationId.categoryID);
            View.SetCurrentlyActive(activeItemID == customizationId.itemID);

            bool isBonusItem = bonusesModel.IsItemInBonuses(customizationId);
            View.SetRetentionBonusStatus(isBonusItem);
        }

        private void OnCustomizationItemUnlocked(CustomizationID itemIdentifier)
        {
            // Every item mediator receives every unlock event; only the button with a matching ID
            // reacts.
            var itemJustUnlocked = View.ID.Equals(itemIdentifier);
            if (itemJustUnlocked)
            {
                View.IsUnlocked = true;
            }
        }

        private void OncustomizationItemActivated(CustomizationID itemIdentifier)
        {
            // Buttons in the activated item's category set the sign true for that item and false
            // for the rest, so each category shows one sign.
            if (View.ID.categoryID == itemIdentifier.categoryID)
            {
                View.SetCurrentlyActive(View.ID.itemID == itemIdentifier.itemID);
            }
        }

        private void OnCustomizationItemUnlockFailed(CustomizationID itemIdentifier)
        {
            if (View.ID.Equals(itemIdentifier))
            {
                // Only the button whose unlock failed plays the locked sound.
                audioPlayer.PlaySfx(SfxType.Locked);
            }
        }

        protected override void OnClick()
        {
            
            // Locked Train items 1 to 5 ignore clicks; int.Parse needs numeric ids here, as in the
            // button.
            if (GameGroups.GameCtrl.instance.SelectGameNumber == (int)GameGroups.GameGroupGameType.Train && int.Parse(View.ID.itemID) > 0 &&
                int.Parse(View.ID.itemID) < 6 && !economy.IsCustomizationItemUnlocked(View.ID))
            {
                return;
            }
            // Locked items in the retention bonuses do nothing on click; unlocked items and locked
            // items outside the bonuses go to SetActiveCustomizationItem.
            if (economy.IsCustomizationItemUnlocked(View.ID) || !bonusesModel.IsItemInBonuses(View.ID))
            {
                economy.SetActiveCustomizationItem(View.ID);
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnInitialization -= OnViewInitialization;
            economy.OnCustomizationUnlocked.RemoveListener(OnCustomizationItemUnlocked);
            economy.OnCustomizationActivated.RemoveListener(OncustomizationItemActivated);
            economy.OnCustomizationUnlockFailed.RemoveListener(OnCustomizationItemUnlockFailed);
            // Must pick the same config as OnRegister did, which holds while the selected game
            // type stays the same in between.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    configService.GetConfig<CalsaLio.Economy.Train.EconomyConfig>().OnChanged -= OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    configService.GetConfig<CalsaLio.Economy.Highway.EconomyConfig>().OnChanged -= OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    configService.GetConfig<CalsaLio.Economy.HillRacer.EconomyConfig>().OnChanged -= OnConfigUpdate;
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    configService.GetConfig<CalsaLio.Economy.AirTraffic.EconomyConfig>().OnChanged -= OnConfigUpdate;
                    break;
            }
        }
    }
}
