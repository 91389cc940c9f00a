/*
 * Editor-created asset with the timings and random ranges that CurrencyBonusWindow reads. Fade and
 * info values are seconds on the unscaled clock. The explosion count is drawn once per animation,
 * and the other ranges are drawn per explosion or per flying coin.
 */
using CalsaLio.Config;
using H.Games.DuneRacer.Utilities.MinMax;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.Currency
{
	[CreateAssetMenu(fileName = "CurrencyBonusVisualsConfig", menuName = "CalsaLio/Economy/CurrencyBonusVisualsConfig")]
	public class CurrencyBonusVisualsConfig : AbstractConfig
	{
		public float fadeTime = 0.33f;

		public float infoFadeInDuration = 1;
		public float infoShowDuration = 2;

		public MinMaxInt explosionsCount = new MinMaxInt(2, 4);

		public MinMaxInt objectsPerExplosion = new MinMaxInt(5, 10);

		public MinMaxFloat explosionsRadius = new MinMaxFloat(300, 500);

		public MinMaxFloat delaysBetweenExplosions = new MinMaxFloat(0.4f, 0.75f);
		public MinMaxFloat explosionDuration = new MinMaxFloat(0.5f, 1.5f);
	}
}
