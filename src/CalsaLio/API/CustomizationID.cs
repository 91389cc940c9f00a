/*
 * Identifies a customization item by category and item ID. Two instances are equal when both
 * strings match, and the hash comes from "category.item", for example "hats.red".
 */
using System;

namespace CalsaLio.API
{
    [Serializable]
    public class CustomizationID
    {
        public string categoryID;
        public string itemID;

        /// <summary>
        /// Leaves both IDs null, and two such instances compare equal.
        /// </summary>
        public CustomizationID()
        {
        }

        public CustomizationID(string categoryID, string itemID)
        {
            this.categoryID = categoryID;
            this.itemID = itemID;
        }

        public override bool Equals(object obj)
        {
            return obj is CustomizationID other && categoryID == other.categoryID && itemID == other.itemID;
        }

        public override int GetHashCode()
        {
            return (categoryID + "." + itemID).GetHashCode();
        }
    }
}
