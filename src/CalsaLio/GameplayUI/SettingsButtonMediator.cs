/*
 * On click, creates a SettingsWindow through the window factory and shows it.
 */
using CalsaLio.Settings;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.GameplayUI
{
    public class SettingsButtonMediator : HButtonMediator<SettingsButton>
    {
        [Inject]
        private WindowFactory windowFactory;

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<SettingsWindow>().
                Show(0f);
        }
    }
}
