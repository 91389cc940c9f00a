/*
 * Collect strategy for item bonuses. It unlocks the configured customization item and makes it the
 * active one. Bonus data of any other type is ignored.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Strategies
{
    public class CollectItemRetentionBonus : ICollectBonus
    {
        public void Collect(IBonusData bonusData, IEconomyModel economy)
        {
            if(bonusData is ItemBonusData itemBonusData)
            {
                CustomizationID id = itemBonusData.customizationID;
                economy.UnlockCustomizationItem(id);
                economy.SetActiveCustomizationItem(id);
            }
        }
    }
}
