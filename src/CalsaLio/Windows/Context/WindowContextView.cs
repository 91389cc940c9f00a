using CalsaLio.Strange;

namespace CalsaLio.Windows.Context
{
    /// <summary>
    /// Context view whose type argument ties it to WindowContext and its window bindings.
    /// </summary>
    public class WindowContextView : HContextView<WindowContext>
    {
    }
}
