/*
 * Retention reward of soft currency with a serialized amount. Every instance shares the ID held in
 * CURRENCY_BONUS_ID, and collecting goes through CollectSoftCurrencyRetentionBonus.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
	[System.Serializable]
	public class SoftCurrencyBonusData : AbstractBonusData
	{
		/// <summary>
		/// Static and not readonly, so assigning it anywhere changes the ID reported by every
		/// instance.
		/// </summary>
		public static string CURRENCY_BONUS_ID = "cashID";

		[SerializeField]
		private int amount;
		
		public SoftCurrencyBonusData(int amount)
		{
			this.amount = amount;
		}

		public override string ID
		{
			get
			{
				return CURRENCY_BONUS_ID;
			}
		}

		public override int Amount
		{
			get
			{
				return amount;
			}
		}

		public override ICollectBonus CollectingStrategy
		{
			get
			{
				return new CollectSoftCurrencyRetentionBonus();
			}
		}

		public override Sprite GetIcon(IEconomyModel economy)
		{
			// Returns the economy model's high-resolution icon, not the SoftCurrencyIcon that the
			// bonus window uses.
			return economy.SoftCurrencyHighResIcon;
		}
	}
}
