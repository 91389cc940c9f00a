/*
 * An empty HButton subtype that HButtonMediator<ContinueButton> targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
    public class ContinueButton : HButton
    {
    }
}
