/*
 * An empty HButton subtype that the customization button mediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class CustomizationButton : HButton
    {
    }
}
