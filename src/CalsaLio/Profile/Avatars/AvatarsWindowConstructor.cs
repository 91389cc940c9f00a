/*
 * Prepares an AvatarsWindow by copying the number of avatar sprites from the injected
 * AvatarsFactory, and that number sets how many choose buttons the window creates.
 */
using CalsaLio.Profile.Avatars;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarsWindowConstructor : IWindowConstructor<AvatarsWindow>
    {
        #region Fields
        
        [Inject]
        private AvatarsFactory avatarsFactory;

        #endregion
        
        
        #region Construction

        public void Construct(AvatarsWindow window)
        {
            window.AvatarsCount = avatarsFactory.AvatarsCount;
        }

        #endregion
    }
}
