/*
 * Asset config for the Train game's retention bonus. It holds an item list, which the model grants
 * in order while items remain locked, and a soft currency bonus used afterwards when its amount is
 * positive.
 */
using CalsaLio.Config;
using System.Collections.Generic;
using UnityEngine;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Train
{
    [CreateAssetMenu(fileName = "RetentionBonusConfig", menuName = "CalsaLio/Economy/RetentionBonusConfig/Train")]
    public class RetentionBonusConfig : AbstractConfig
    {
        public SoftCurrencyBonusData softCurrencyBonus;
        public List<ItemBonusData> itemsBonuses;
    }
}
