/*
 * Signals that HContext dispatches in order: map bindings first, then post bindings.
 */
namespace CalsaLio.Strange
{
    public class HMapContextBindingsSignal : HSignal
    {
    }

    public class HPostContextBindingsSignal : HSignal
    {
    }
}
