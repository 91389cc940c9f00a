/*
 * Window type with no behavior beyond the base Window class.
 */
using CalsaLio.Windows;

namespace CalsaLio.Quit
{
    public class QuitWindow : Window
    {
    }
}
