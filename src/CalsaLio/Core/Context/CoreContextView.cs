/*
 * Context view tied to CoreContext through its generic argument.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Context
{
    public class CoreContextView : HContextView<CoreContext>
    {
    }
}
