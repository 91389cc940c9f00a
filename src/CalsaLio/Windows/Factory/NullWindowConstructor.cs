/*
 * Constructor that does nothing; the parameterless CreateWindow uses it when a window needs no
 * setup.
 */
namespace CalsaLio.Windows.Factory
{
    public class NullWindowConstructor<T> : IWindowConstructor<T> where T : Window
    {
        public void Construct(T window)
        {
        }
    }
}
