/*
 * Project base classes for StrangeIoC signals.
 */
using strange.extensions.signal.impl;

namespace CalsaLio.Strange
{
    public class HSignal : Signal
    {
    }

    public class HSignal<T> : Signal<T>
    {
    }
}
