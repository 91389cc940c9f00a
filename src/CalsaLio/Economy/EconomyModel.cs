/*
 * Tracks the soft-currency balance and the unlocked and active customization items for whichever
 * game GameGroups.GameCtrl has selected, and persists both through HPlayerPrefs under keys
 * suffixed with that game's name. Init must run first: it loads a rule config and an asset config
 * for each of four games from the injected service, restores the customization save, then unlocks
 * and activates a default item in each category that has no active one. Most members switch on the
 * selected game number to choose a config, and fall back to null or false. Buying runs from
 * SetActiveCustomizationItem through TryBuyItem, and changes are announced through the injected
 * signals.
 */
using System.Linq;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Economy.AirTraffic;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.Economy.HillRacer;
using CalsaLio.Economy.Highway;
using CalsaLio.Economy.Train;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Economy
{
    [UsedImplicitly]
    public class EconomyModel : IEconomyModel
    {
        /// <summary>
        /// Supplies the per-game configs that Init copies into the fields below, so it has to be
        /// injected before Init runs.
        /// </summary>
        [Inject]
        private IConfigService config;
        
        /// <summary>
        /// Prefix of the per-game balance key; GetSoftCurrencyKey appends "_" and the current game
        /// name.
        /// </summary>
        private const string SOFT_CURRENCY_KEY = "CalsaLio.Game.SoftCurrency";
        /// <summary>
        /// Prefix of the per-game key under which the whole customization save is stored as one
        /// JSON string.
        /// </summary>
        private const string CUSTOMIZATION_ITEMS_SAVE_KEY = "CalsaLio.Game.CustomizationItems";

        public string GetSoftCurrencyKey()
        {
            // For a game named Train the key would be "CalsaLio.Game.SoftCurrency_Train", so each
            // game keeps a separate balance. The name is read on every call, so a game switch also
            // switches balances.
            return SOFT_CURRENCY_KEY + "_" + GameGroups.GameCtrl.instance.GetCurrentGameName();
        }

        /// <summary>
        /// Rule-side configs holding item categories and prices, one per game. They stay null until
        /// Init runs, and the null checks below also cover a game whose config is absent.
        /// </summary>
        private Train.EconomyConfig economyConfig_train;
        private Highway.EconomyConfig economyConfig_highway;
        private HillRacer.EconomyConfig economyConfig_hillracer;
        private AirTraffic.EconomyConfig economyConfig_airtraffic;
        
        /// <summary>
        /// Art-side configs holding currency icons and item icons, one per game, loaded by Init
        /// alongside the rule configs.
        /// </summary>
        private Train.EconomyAssetsConfig economyAssetsConfig_train;
        private Highway.EconomyAssetsConfig economyAssetsConfig_highway;
        private HillRacer.EconomyAssetsConfig economyAssetsConfig_hillracer;
        private AirTraffic.EconomyAssetsConfig economyAssetsConfig_airtraffic;

        /// <summary>
        /// Dispatched by the SoftCurrency setter with the new balance, including deductions made by
        /// TryBuyItem.
        /// </summary>
        [Inject]
        public OnSoftCurrencySignal OnSoftCurrency { get; private set; }
        /// <summary>
        /// Dispatched once per item, the first time UnlockCustomizationItem records it.
        /// </summary>
        [Inject]
        public OnCustomizationUnlockedSignal OnCustomizationUnlocked { get; private set; }
        
        /// <summary>
        /// Dispatched after an item has been made active and the save has been written.
        /// </summary>
        [Inject]
        public OnCustomizationActivatedSignal OnCustomizationActivated { get; private set; }
        
        /// <summary>
        /// Dispatched when TryBuyItem finds a priced item the balance cannot cover. It is not
        /// dispatched for ids missing from the config.
        /// </summary>
        [Inject]
        public OnCustomizationUnlockFailedSignal OnCustomizationUnlockFailed { get; private set; }

        public int SoftCurrency
        {
            // Reads HPlayerPrefs on every access, so there is no cached copy to go stale; an
            // absent key reads as 0.
            get => HPlayerPrefs.GetInt(GetSoftCurrencyKey(), 0);
            
            set
            {
                // The value is written before the dispatch, so a listener that reads SoftCurrency
                // sees the new balance.
                HPlayerPrefs.SetInt(GetSoftCurrencyKey(), value);
                OnSoftCurrency.Dispatch(value);
            }
        }

        /// <summary>
        /// Returns the current game's standard currency icon, or the high-res one when the standard
        /// sprite is unset. It returns null when that game's asset config is missing or the game
        /// number matches none of the four cases.
        /// </summary>
        public Sprite SoftCurrencyIcon
        {
            get
            {
                switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
                {
                    case GameGroups.GameGroupGameType.Train: 
                        // The != null test uses Unity's overloaded comparison, so a missing or
                        // destroyed sprite reference also counts as unset and triggers the
                        // fallback.
                        return economyAssetsConfig_train == null ? null :
                            economyAssetsConfig_train.softCurrencyIcon != null ?
                            economyAssetsConfig_train.softCurrencyIcon : economyAssetsConfig_train.softCurrencyHighResIcon;
                    
                    case GameGroups.GameGroupGameType.Highway: 
                        return economyAssetsConfig_highway == null ? null : 
                            economyAssetsConfig_highway.softCurrencyIcon != null ? 
                                economyAssetsConfig_highway.softCurrencyIcon : economyAssetsConfig_highway.softCurrencyHighResIcon;
                    
                    case GameGroups.GameGroupGameType.HillRacer: 
                        return economyAssetsConfig_hillracer == null ? null : 
                            economyAssetsConfig_hillracer.softCurrencyIcon != null ? 
                                economyAssetsConfig_hillracer.softCurrencyIcon : economyAssetsConfig_hillracer.softCurrencyHighResIcon;
                    
                    case GameGroups.GameGroupGameType.AirTraffic: 
                        return economyAssetsConfig_airtraffic == null ? null : 
                            economyAssetsConfig_airtraffic.softCurrencyIcon != null ? 
                                economyAssetsConfig_airtraffic.softCurrencyIcon : economyAssetsConfig_airtraffic.softCurrencyHighResIcon;
                }

                // Reached only when the selected game number is outside the four enum cases.
                return null;
            }
        }
        /// <summary>
        /// Mirror of SoftCurrencyIcon with the preference reversed: the high-res sprite comes first
        /// and the standard one is the fallback.
        /// </summary>
        public Sprite SoftCurrencyHighResIcon
        {
            get
            {
                switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
                {
                    case GameGroups.GameGroupGameType.Train: 
                        return economyAssetsConfig_train == null ? null : 
                            economyAssetsConfig_train.softCurrencyHighResIcon != null ? 
                                economyAssetsConfig_train.softCurrencyHighResIcon : economyAssetsConfig_train.softCurrencyIcon;
                    
                    case GameGroups.GameGroupGameType.Highway: 
                        return economyAssetsConfig_highway == null ? null : 
                            economyAssetsConfig_highway.softCurrencyHighResIcon != null ? 
                                economyAssetsConfig_highway.softCurrencyHighResIcon : economyAssetsConfig_highway.softCurrencyIcon;
                    
                    case GameGroups.GameGroupGameType.HillRacer: 
                        return economyAssetsConfig_hillracer == null ? null : 
                            economyAssetsConfig_hillracer.softCurrencyHighResIcon != null ? 
                                economyAssetsConfig_hillracer.softCurrencyHighResIcon : economyAssetsConfig_hillracer.softCurrencyIcon;
                    
                    case GameGroups.GameGroupGameType.AirTraffic: 
                        return economyAssetsConfig_airtraffic == null ? null : 
                            economyAssetsConfig_airtraffic.softCurrencyHighResIcon != null ? 
                                economyAssetsConfig_airtraffic.softCurrencyHighResIcon : economyAssetsConfig_airtraffic.softCurrencyIcon;
                }

                return null;
            }
        }
        
        
        /// <summary>
        /// Unlocked and active items for the game that was current when Init ran. InitializeSave
        /// loads it, and SaveMyCusotomizationItems writes it back.
        /// </summary>
        private CustomizationItemsSave CustomizationSave { get; set; }

        /// <summary>
        /// Everything here is resolved for the game selected at the moment Init runs.
        /// </summary>
        public void Init()
        {
            Debug.Log("[Economy] Initializing...");

            economyConfig_train = config.GetConfig<Train.EconomyConfig>();
            economyConfig_highway = config.GetConfig<Highway.EconomyConfig>();
            economyConfig_hillracer = config.GetConfig<HillRacer.EconomyConfig>();
            economyConfig_airtraffic = config.GetConfig<AirTraffic.EconomyConfig>();
            
            economyAssetsConfig_train = config.GetConfig<Train.EconomyAssetsConfig>();
            economyAssetsConfig_highway = config.GetConfig<Highway.EconomyAssetsConfig>();
            economyAssetsConfig_hillracer = config.GetConfig<HillRacer.EconomyAssetsConfig>();
            economyAssetsConfig_airtraffic = config.GetConfig<AirTraffic.EconomyAssetsConfig>();
            
            // Must come before TryInitializeDefaultItems. CustomizationSave is null until this
            // runs, so the default-item check would throw on its first lookup.
            InitializeSave();

            TryInitializeDefaultItems();
        }
        
        public string GetCustomizationItemsSaveKey()
        {
            // Uses the same suffixing as GetSoftCurrencyKey, so each game has its own
            // customization save.
            return CUSTOMIZATION_ITEMS_SAVE_KEY + "_" + GameGroups.GameCtrl.instance.GetCurrentGameName();
        }
        
        /// <summary>
        /// Restores the save from JSON. When the key is absent it starts from an empty save, and
        /// nothing is written to HPlayerPrefs until an item is activated.
        /// </summary>
        private void InitializeSave()
        {
            if (HPlayerPrefs.HasKey(GetCustomizationItemsSaveKey()))
            {
                string valueRaw = HPlayerPrefs.GetString(GetCustomizationItemsSaveKey(), string.Empty);
                // Deserializes the string that SaveMyCusotomizationItems wrote under the same key.
                CustomizationSave = JsonUtility.FromJson<CustomizationItemsSave>(valueRaw);
            }
            else
            {
                CustomizationSave = new CustomizationItemsSave();
            }
        }
        /// <summary>
        /// Gives each category of the current game's config an active item. Each category without
        /// one gets its default item unlocked and then activated. A missing config returns before
        /// anything changes.
        /// </summary>
        private void TryInitializeDefaultItems()
        {
            //获得对应的关卡组配置数据
            var categories = new System.Collections.Generic.List<CalsaLio.Economy.Customization.CustomizationCategoryData>();
            
            // If the game number matches no case, categories stays the empty list created above
            // and the loop does nothing.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train: 
                    if (economyConfig_train == null) return;
                    categories = economyConfig_train.itemCategories;
                    break;
                
                case GameGroups.GameGroupGameType.Highway: 
                    if (economyConfig_highway == null) return;
                    categories = economyConfig_highway.itemCategories;
                    break;
                
                case GameGroups.GameGroupGameType.HillRacer: 
                    if (economyConfig_hillracer == null) return;
                    categories = economyConfig_hillracer.itemCategories;
                    break;
                
                case GameGroups.GameGroupGameType.AirTraffic: 
                    if (economyConfig_airtraffic == null) return;
                    categories = economyConfig_airtraffic.itemCategories;
                    break;
            }
            
            foreach (var category in categories)
            {
                var activeItemID = GetActiveCustomizationItemID(category.id);
                // GetActiveCustomizationItemID returns string.Empty rather than null when the
                // category has nothing active, and this test covers both.
                if (string.IsNullOrEmpty(activeItemID))
                {
                    // defaultItemIndex must be a valid index into items. An empty items list, such
                    // as the one AddEmptyCategory creates, makes this indexer throw.
                    var defaultItem = category.items[category.defaultItemIndex];
                    var id = new CustomizationID()
                    {
                        categoryID = category.id, itemID = defaultItem.id
                    };
                    // The item is unlocked first, so SetActiveCustomizationItem sees it as
                    // unlocked and skips TryBuyItem; default items are therefore never charged,
                    // even when they have a price.
                    UnlockCustomizationItem(id);
                    SetActiveCustomizationItem(id);
                }
            }
        }

        /// <summary>
        /// Returns true when the current game's config has at least one category with one or more
        /// items. It returns false for a missing config, an empty category list or an unknown game.
        /// </summary>
        public bool HasCustomizationItems()
        {
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train: 
                    return economyConfig_train != null && economyConfig_train.itemCategories.Any(q => q.items.Count > 0);
                case GameGroups.GameGroupGameType.Highway: 
                    return economyConfig_highway != null && economyConfig_highway.itemCategories.Any(q => q.items.Count > 0);
                
                case GameGroups.GameGroupGameType.HillRacer: 
                    return economyConfig_hillracer != null && economyConfig_hillracer.itemCategories.Any(q => q.items.Count > 0);
                
                case GameGroups.GameGroupGameType.AirTraffic: 
                    return economyConfig_airtraffic != null && economyConfig_airtraffic.itemCategories.Any(q => q.items.Count > 0);
            }

            return false;
        }

        /// <summary>
        /// Activates an item, buying it first when it is locked. If the purchase fails, nothing is
        /// saved or activated; TryBuyItem has already dispatched the failure unless the id was
        /// unknown.
        /// </summary>
        public void SetActiveCustomizationItem(CustomizationID id)
        {
            if (IsCustomizationItemUnlocked(id) || TryBuyItem(id))
            {
                CustomizationSave.SetActiveItem(id);
                // This is the only call of the private save method, so unlocks recorded elsewhere
                // reach HPlayerPrefs when the next activation writes the whole save.
                SaveMyCusotomizationItems();
                OnCustomizationActivated.Dispatch(id);
            }
        }

        /// <summary>
        /// Looks the item up in the current game's rule config. It returns null for an unknown id,
        /// a missing config or an unknown game.
        /// </summary>
        public CustomizationItemData GetCustomizationItem(CustomizationID id)
        {
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train: 
                    return economyConfig_train == null ? null : economyConfig_train.GetItemData(id);
                
                case GameGroups.GameGroupGameType.Highway: 
                    return economyConfig_highway == null ? null : economyConfig_highway.GetItemData(id);
                
                case GameGroups.GameGroupGameType.HillRacer: 
                    return economyConfig_hillracer == null ? null : economyConfig_hillracer.GetItemData(id);
                
                case GameGroups.GameGroupGameType.AirTraffic: 
                    return economyConfig_airtraffic == null ? null : economyConfig_airtraffic.GetItemData(id);
            }

            return null;
        }
        
        /// <summary>
        /// Scans the current game's icon list for the first entry whose id Equals the given one. It
        /// returns null when nothing matches, when the matching entry has no icon, when the config
        /// is missing or when the game is unknown.
        /// </summary>
        public Sprite GetCustomizationIcon(CustomizationID id)
        {
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train: 
                    
                    if (economyAssetsConfig_train == null) return null;
                    
                    var customizationItemAssetsData_train = economyAssetsConfig_train.itemsIcons.FirstOrDefault(q => q.id.Equals(id));
                    return customizationItemAssetsData_train != null ? customizationItemAssetsData_train.icon : null;
                
                case GameGroups.GameGroupGameType.Highway: 
                    
                    if (economyAssetsConfig_highway == null) return null;
                    
                    var customizationItemAssetsData_highway = economyAssetsConfig_highway.itemsIcons.FirstOrDefault(q => q.id.Equals(id));
                    return customizationItemAssetsData_highway != null ? customizationItemAssetsData_highway.icon : null;
                
                case GameGroups.GameGroupGameType.HillRacer: 
                    
                    if (economyAssetsConfig_hillracer == null) return null;
                    
                    var customizationItemAssetsData_hillracer = economyAssetsConfig_hillracer.itemsIcons.FirstOrDefault(q => q.id.Equals(id));
                    return customizationItemAssetsData_hillracer != null ? customizationItemAssetsData_hillracer.icon : null;
                
                case GameGroups.GameGroupGameType.AirTraffic: 
                    
                    if (economyAssetsConfig_airtraffic == null) return null;
                    
                    var customizationItemAssetsData_airtraffic = economyAssetsConfig_airtraffic.itemsIcons.FirstOrDefault(q => q.id.Equals(id));
                    return customizationItemAssetsData_airtraffic != null ? customizationItemAssetsData_airtraffic.icon : null;
            }

            return null;
        }

        public string GetActiveCustomizationItemID(string category)
        {
            var id = CustomizationSave.GetActiveItem(category);
            // Returns an empty string instead of null so callers can test the result with
            // IsNullOrEmpty.
            return id == null ? string.Empty : id.itemID;
        }

        /// <summary>
        /// Unlocks an item and charges for it if the balance covers the price. It returns false
        /// without any signal when the config is missing or the id is not in it.
        /// </summary>
        private bool TryBuyItem(CustomizationID id)
        {
            CustomizationItemData itemData = null;
            
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train: 
                    if (economyConfig_train == null) return false;
                    itemData = economyConfig_train.GetItemData(id);
                    break;
                
                case GameGroups.GameGroupGameType.Highway: 
                    if (economyConfig_highway == null) return false;
                    itemData = economyConfig_highway.GetItemData(id);
                    break;
                
                case GameGroups.GameGroupGameType.HillRacer: 
                    if (economyConfig_hillracer == null) return false;
                    itemData = economyConfig_hillracer.GetItemData(id);
                    break;
                
                case GameGroups.GameGroupGameType.AirTraffic: 
                    if (economyConfig_airtraffic == null) return false;
                    itemData = economyConfig_airtraffic.GetItemData(id);
                    break;
            }

            if (itemData == null) return false;
            
            var price = itemData.price;

            // Free items pass regardless of balance. With a balance of 150, a price of 100 unlocks
            // the item and leaves 50. A price of 200 dispatches the failure and leaves the balance
            // at 150.
            if (price == 0 || SoftCurrency >= price)
            {
                // The unlock is recorded before the deduction, so OnCustomizationUnlocked fires
                // while SoftCurrency still shows the old balance.
                UnlockCustomizationItem(id);
                // Goes through the SoftCurrency setter, which stores the new balance and
                // dispatches OnSoftCurrency.
                SoftCurrency -= price;
                return true;
            }

            OnCustomizationUnlockFailed.Dispatch(id);
            return false;
        }

        /// <summary>
        /// Calling this again for an already unlocked id changes nothing and fires no signal. It
        /// updates only the in-memory save; the unlock reaches storage only when
        /// SaveMyCusotomizationItems runs.
        /// </summary>
        public void UnlockCustomizationItem(CustomizationID id)
        {
            if (!CustomizationSave.HasItemUnlocked(id))
            {
                CustomizationSave.SetItemUnlocked(id);
                OnCustomizationUnlocked.Dispatch(id);
            }
        }

        public bool IsCustomizationItemUnlocked(CustomizationID id)
        {
            return CustomizationSave.HasItemUnlocked(id);
        }
        
        private void SaveMyCusotomizationItems()
        {
            // Serializes the whole save with JsonUtility under the current game's key, replacing
            // whatever was stored there.
            HPlayerPrefs.SetString(GetCustomizationItemsSaveKey(), JsonUtility.ToJson(CustomizationSave));
        }

    }
}
