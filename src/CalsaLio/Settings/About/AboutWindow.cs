/*
 * Window type with no behavior beyond the base Window class.
 */
using CalsaLio.Windows;

namespace CalsaLio.Settings.About
{
    public class AboutWindow : Window
    {
    }
}
