/*
 * Retention reward that grants a single customization item, collected through
 * CollectItemRetentionBonus, with its icon looked up by item.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
	[System.Serializable]
	public class ItemBonusData : AbstractBonusData
	{
		public CustomizationID customizationID;
		
		public ItemBonusData(CustomizationID customizationID, int secondsToClaim)
		{
			this.customizationID = customizationID;
			this.secondsToClaim = secondsToClaim;
		}

		public override string ID
		{
			get
			{
				// Joins category and item with a dot, so categoryID A and itemID B give the ID
				// A.B.
				return string.Format("{0}.{1}", customizationID.categoryID, customizationID.itemID);
			}
		}

		public override int Amount
		{
			get
			{
				return 1;
			}
		}

		public override ICollectBonus CollectingStrategy
		{
			get
			{
				// A new strategy object is created on every read of this property.
				return new CollectItemRetentionBonus();
			}
		}

		public override Sprite GetIcon(IEconomyModel economy)
		{
			return economy.GetCustomizationIcon(customizationID);
		}
	}
}
