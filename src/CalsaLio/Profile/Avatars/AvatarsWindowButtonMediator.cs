/*
 * On click, creates an AvatarsWindow through the window factory, which lets
 * AvatarsWindowConstructor fill it in, and then shows the window.
 */
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarsWindowButtonMediator : HButtonMediator<AvatarsWindowButton>
    {
        #region Fields

        [Inject]
        private WindowFactory windowFactory;

        #endregion
        

        #region Callbacks

        protected override void OnClick()
        {
            windowFactory.
                CreateWindow<AvatarsWindow, AvatarsWindowConstructor>().
                Show(0f);
        }

        #endregion
    }
}
