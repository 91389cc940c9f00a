/*
 * An empty HButton subtype that ResumeButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class ResumeButton : HButton
    {
    }
}
