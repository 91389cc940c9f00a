/*
 * Declares a signal carrying an int; CurrencyBonusModel.Collect dispatches it with the granted
 * bonus amount.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency
{
	public class CollectCurrencyBonusSignal : HSignal<int> { }
}
