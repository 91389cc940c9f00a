/*
 * Contract for a timed bonus: timer and change signals, seconds left to collect, setup, current
 * bonus data and collection.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IRetentionBonusModel
    {
        RetentionBonusTimerUpdateSignal OnTimerUpdate { get; }
        RetentionBonusChangedSignal OnChangeBonus { get; }
        int SecondsToCollect { get; }
        void Init();
        IBonusData GetBonusData();
        void CollectItem();
    }
}
