/*
 * An empty HButton subtype that RestartButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class RestartButton : HButton
    {
    }
}
