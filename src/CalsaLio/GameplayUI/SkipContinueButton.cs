/*
 * An empty HButton subtype that SkipContinueButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class SkipContinueButton : HButton
    {
    }
}
