/*
 * A strategy that applies a collected bonus to the economy model.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Strategies
{
    public interface ICollectBonus
    {
        void Collect(IBonusData bonusData, IEconomyModel economy);
    }
}
