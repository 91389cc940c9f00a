/*
 * The contract for the economy model. It covers the soft currency balance with its icons and
 * change signal, and customization items that are looked up, unlocked and activated by
 * CustomizationID. It has signals for unlock, activation and unlock failure. It also provides the
 * save keys for the currency and the customization items, and an Init method.
 */
using CalsaLio.API;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using UnityEngine;

namespace CalsaLio.Economy
{
    public interface IEconomyModel
    {
        OnSoftCurrencySignal OnSoftCurrency { get; }
        OnCustomizationUnlockedSignal OnCustomizationUnlocked { get; }
        OnCustomizationActivatedSignal OnCustomizationActivated { get; }
        OnCustomizationUnlockFailedSignal OnCustomizationUnlockFailed { get; }
        int SoftCurrency { get; set; }
        Sprite SoftCurrencyIcon { get; }
        Sprite SoftCurrencyHighResIcon { get; }
        void Init();
        string GetSoftCurrencyKey();
        string GetCustomizationItemsSaveKey();
        bool HasCustomizationItems();
        void SetActiveCustomizationItem(CustomizationID id);
        CustomizationItemData GetCustomizationItem(CustomizationID id);
        Sprite GetCustomizationIcon(CustomizationID id);
        string GetActiveCustomizationItemID(string category);
        void UnlockCustomizationItem(CustomizationID id);
        bool IsCustomizationItemUnlocked(CustomizationID id);
    }
}
