/*
 * Base for serializable retention rewards. It holds the serialized claim delay, and subclasses
 * supply the ID, amount, collecting strategy and icon.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
	public abstract class AbstractBonusData : IBonusData
	{	
		public int SecondsToClaim
		{
			get
			{
				return secondsToClaim;
			}
		}

		[SerializeField]
		protected int secondsToClaim;

		public abstract string ID { get; }

		public abstract int Amount { get; }
		public abstract ICollectBonus CollectingStrategy { get; }
		
		public abstract Sprite GetIcon(IEconomyModel economy);
	}
}
