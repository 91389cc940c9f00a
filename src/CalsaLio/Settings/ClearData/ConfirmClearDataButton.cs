/*
 * Button view whose bound mediator dispatches the clear-data signal.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
    public class ConfirmClearDataButton : HButton
    {
    }
}
