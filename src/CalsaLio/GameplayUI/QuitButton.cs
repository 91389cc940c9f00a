/*
 * An empty HButton subtype that QuitButtonMediator targets by type.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class QuitButton : HButton
    {
    }
}
