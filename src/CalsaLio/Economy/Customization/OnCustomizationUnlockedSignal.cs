/*
 * Signal type carrying the CustomizationID of a customization item that was unlocked.
 */
using CalsaLio.API;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Customization
{
    public class OnCustomizationUnlockedSignal : HSignal<CustomizationID> { };
}
