/*
 * On click, creates the customization window with its constructor type through the window factory
 * and shows it.
 */
using CalsaLio.Economy.Customization;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.GameplayUI
{
    public class CustomizationButtonMediator : HButtonMediator<CustomizationButton>
    {
        [Inject]
        private WindowFactory windowFactory;

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<CustomizationWindow, CustomizationWindowConstructor>().
                Show(0f);
        }
    }
}
