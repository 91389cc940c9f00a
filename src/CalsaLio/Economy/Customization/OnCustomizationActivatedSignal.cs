/*
 * Signal type carrying the CustomizationID of a customization item that was activated.
 */
using CalsaLio.API;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Customization
{
    public class OnCustomizationActivatedSignal : HSignal<CustomizationID> { };
}
