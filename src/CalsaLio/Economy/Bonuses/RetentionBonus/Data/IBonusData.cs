/*
 * The contract for one retention bonus. It has an ID, an amount, a claim time in seconds, a
 * collecting strategy and an economy-dependent icon.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
    public interface IBonusData
    {
        string ID { get; }
        int Amount { get; }
        int SecondsToClaim { get; }
        ICollectBonus CollectingStrategy { get; }
        Sprite GetIcon(IEconomyModel economy);
    }
}
