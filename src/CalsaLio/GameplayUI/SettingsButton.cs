/*
 * An empty HButton subtype that SettingsButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class SettingsButton : HButton
    {
    }
}
