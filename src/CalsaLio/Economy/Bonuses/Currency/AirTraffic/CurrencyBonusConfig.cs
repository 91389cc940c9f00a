/*
 * Config asset for the currency bonus amount and its gameplay thresholds. Double mode is stored
 * privately and reads true only when the bonus is also enabled, so enabled false with double true
 * reads false.
 */
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.Currency.AirTraffic
{
	[CreateAssetMenu(fileName = "CurrencyBonusConfig", menuName = "CalsaLio/Economy/CurrencyBonusConfig/AirTraffic")]
	public class CurrencyBonusConfig : AbstractConfig
	{
		[Header("Bonus settings")]
		public bool isEnabled;
		public int amount;
		[SerializeField]
		private bool isDoubleModeEnabled;

		[Header("Gameplay settings")]
		public int minGameplayDuration;
		public int gameplaysBetweenBonus;

		public bool IsDoubleModeEnabled
		{
			get
			{
				return isEnabled && isDoubleModeEnabled;
			}
		}
	}
}
