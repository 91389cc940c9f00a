/*
 * On click, creates a QuitWindow through the window factory and shows it.
 */
using CalsaLio.Quit;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.GameplayUI
{
    public class QuitButtonMediator : HButtonMediator<QuitButton>
    {
        [Inject]
        private WindowFactory windowFactory;

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<QuitWindow>().
                Show(0f);
        }
    }
}
