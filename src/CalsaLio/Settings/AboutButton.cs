/*
 * Button view whose bound mediator opens the About window.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
    public class AboutButton : HButton
    {
    }
}
