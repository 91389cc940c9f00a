/*
 * A window type for settings, opened by SettingsButtonMediator.
 */
using CalsaLio.Windows;

namespace CalsaLio.Settings
{
    public class SettingsWindow : Window
    {
    }
}
