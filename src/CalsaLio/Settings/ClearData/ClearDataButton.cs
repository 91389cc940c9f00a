/*
 * Button view whose bound mediator opens the clear-data window.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
    public class ClearDataButton : HButton
    {
    }
}
