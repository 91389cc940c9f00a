/*
 * On click, creates an AboutWindow through the window factory, without a constructor step, and
 * shows it.
 */
using CalsaLio.Settings.About;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Settings
{
    public class AboutButtonMediator : HButtonMediator<AboutButton>
    {
        #region Fields

        [Inject]
        private WindowFactory windowFactory;

        #endregion
        

        #region Callbacks

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<AboutWindow>().
                Show(0f);
        }

        #endregion
    }
}
