/*
 * Declares a bool signal; the model dispatches bonus readiness on it, and the button mediator
 * listens.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency
{
	public class OnCurrencyBonusStatusSignal : HSignal<bool> { }
}
