/*
 * Stops every coroutine that was started through the shared CoroutineManager.
 */
using CalsaLio.Strange;
using CalsaLio.Utils;

namespace CalsaLio.Settings.ClearData
{
    public class ClearCoroutinesCommand : HCommand
    {
        public override void Execute()
        {
            CoroutineManager.StopAllCoroutines();
        }
    }
}
