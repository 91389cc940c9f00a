/*
 * Signal with no payload, dispatched when the user confirms clearing data.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
    public class ClearDataSignal : HSignal
    {
    }
}
