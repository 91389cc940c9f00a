/*
 * Holds the Train game's currency sprites and a list pairing customization ids with icons, kept in
 * an asset made from the editor's Create menu. EconomyModel reads it for currency and item icons.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Economy.Train
{
    [CreateAssetMenu(fileName = "EconomyAssetsConfig", menuName = "CalsaLio/Economy/EconomyAssetsConfig/Train")]
    public class EconomyAssetsConfig : AbstractConfig
    {
        public Sprite              softCurrencyIcon;
        public Sprite              softCurrencyHighResIcon;
        public List<CustomizationItemAssetsData> itemsIcons;
        
        /// <summary>
        /// Appends without checking for a duplicate id. EconomyModel's lookup stops at the first
        /// match, so a later entry with the same id never takes effect.
        /// </summary>
        public void AddItemIcon(string categoryID, string itemID, Sprite sprite = null)
        {
            var icon = new CustomizationItemAssetsData()
            {
                id   = new CustomizationID(categoryID, itemID),
                icon = sprite
            };
            
            itemsIcons.Add(icon);
        }
    }

    [System.Serializable]
    public class CustomizationItemAssetsData
    {
        public CustomizationID id;
        public Sprite icon;
    }
}
