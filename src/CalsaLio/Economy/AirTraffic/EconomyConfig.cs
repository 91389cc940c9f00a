/*
 * Config asset listing customization categories and their items, plus a flag about hiding soft
 * currency.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Economy.Customization;
using UnityEngine;

namespace CalsaLio.Economy.AirTraffic
{
    [CreateAssetMenu(fileName = "EconomyConfig", menuName = "CalsaLio/Economy/EconomyConfig/AirTraffic")]
    public class EconomyConfig : AbstractConfig
    {
        public bool shouldHideSoftCurrency;
        public List<CustomizationCategoryData> itemCategories = new List<CustomizationCategoryData>();

        /// <summary>
        /// Finds the first category whose id matches, then its first item with the item id, so
        /// ("cars","red") resolves through category "cars". Returns null if either is missing.
        /// </summary>
        public CustomizationItemData GetItemData(CustomizationID identifier)
        {
            var category = itemCategories
                .FirstOrDefault(q => q.id == identifier.categoryID);

            if (category != null)
            {
                return category.items.FirstOrDefault(q => q.id == identifier.itemID);
            }
            
            return null;
        }
    }
}
