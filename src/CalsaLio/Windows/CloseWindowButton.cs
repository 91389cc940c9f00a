/*
 * A button that finds the nearest Window on its own object or among its parents.
 */
using CalsaLio.Strange;

namespace CalsaLio.Windows
{
    public class CloseWindowButton : HButton
    {
        public Window Window => GetComponentInParent<Window>();
    }
}
