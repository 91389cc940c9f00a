/*
 * Editor asset listing the Highway retention rewards: one soft-currency bonus plus customization
 * item bonuses, each with a secondsToClaim delay.
 */
using System.Collections.Generic;
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Highway
{
	[CreateAssetMenu(fileName = "RetentionBonusConfig", menuName = "CalsaLio/Economy/RetentionBonusConfig/Highway")]
	public class RetentionBonusConfig : AbstractConfig
	{
        public SoftCurrencyBonusData softCurrencyBonus;
		public List<ItemBonusData> itemsBonuses;
	}
}
