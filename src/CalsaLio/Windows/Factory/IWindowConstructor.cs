/*
 * Contract for an object that sets up a window of one specific Window subtype.
 */
namespace CalsaLio.Windows.Factory
{
    public interface IWindowConstructor<T> where T : Window
    {
        void Construct(T window);
    }
}
