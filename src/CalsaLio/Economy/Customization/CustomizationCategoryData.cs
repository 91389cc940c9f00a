/*
 * Serializable config entry for one customization category: its id, default item index and item
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Economy.Customization
{
    [Serializable]
    public class CustomizationCategoryData
    {
        public string id;
        public int defaultItemIndex;

        public List<CustomizationItemData> items;
    }
}
