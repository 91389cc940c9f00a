/*
 * Editor asset listing the HillRacer retention rewards: a soft-currency bonus and a list of item
 * bonuses, each holding its own claim delay.
 */
using System.Collections.Generic;
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.HillRacer
{
	[CreateAssetMenu(fileName = "RetentionBonusConfig", menuName = "CalsaLio/Economy/RetentionBonusConfig/HillRacer")]
	public class RetentionBonusConfig : AbstractConfig
	{
        public SoftCurrencyBonusData softCurrencyBonus;
		public List<ItemBonusData> itemsBonuses;
	}
}
