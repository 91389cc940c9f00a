/*
 * Signal with a single int payload, for soft currency.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Currency
{
    public class OnSoftCurrencySignal : HSignal<int>
    {

    }
}
