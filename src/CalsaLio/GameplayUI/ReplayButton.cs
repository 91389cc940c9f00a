/*
 * An empty HButton subtype that ReplayButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class ReplayButton : HButton
    {
    }
}
