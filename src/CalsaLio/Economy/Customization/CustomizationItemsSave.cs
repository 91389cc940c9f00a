/*
 * Serializable save record of the unlocked customization items and of each category's active item,
 * matched by CustomizationID.
 */
using CalsaLio.API;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalsaLio.Economy.Customization
{
    [Serializable]
    public class CustomizationItemsSave
    {
        [SerializeField]
        private List<CustomizationID> unlockedItems = new List<CustomizationID>();

        [SerializeField]
        private List<CustomizationID> activeItems = new List<CustomizationID>();

        public void SetItemUnlocked(CustomizationID identifier)
        {
            // No duplicate check: an id added twice is stored twice, which HasItemUnlocked
            // tolerates.
            unlockedItems.Add(identifier);
        }

        public bool HasItemUnlocked(CustomizationID identifier)
        {
            return unlockedItems.Any(q => q.Equals(identifier));
        }

        public void SetActiveItem(CustomizationID identifier)
        {
            if (identifier == null)
            {
                return;
            }

            // Any active item of the same category is removed first, so each category keeps at
            // most one active entry.
            if (activeItems.Count > 0)
            {
                activeItems.RemoveAll(q => q.categoryID == identifier.categoryID);
            }
            activeItems.Add(identifier);
        }

        public CustomizationID GetActiveItem(string categoryID)
        {
            // Returns null when no item of the category is active.
            return activeItems.Count == 0 ? null : activeItems.FirstOrDefault(q => q.categoryID == categoryID);
        }
    }
}
