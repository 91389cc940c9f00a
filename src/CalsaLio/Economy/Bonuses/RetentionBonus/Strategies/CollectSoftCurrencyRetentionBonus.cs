/*
 * Collect strategy that adds the bonus Amount to the economy's soft currency, whatever the
 * concrete bonus type.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Strategies
{
    public class CollectSoftCurrencyRetentionBonus : ICollectBonus
    {
        public void Collect(IBonusData bonusData, IEconomyModel economy)
        {
            economy.SoftCurrency += bonusData.Amount;
        }
    }
}
