/*
 * Registers the view-to-mediator bindings for the avatar UI. The current-avatar image gets only
 * its sprite mediator. Both avatar buttons also get HButtonSoundMediator, so each of them is
 * served by two mediators.
 */
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Profile.Avatars
{
    public class BindAvatarsWindowCommand : HBindCommand
    {
        #region Execution
        
        public override void Execute()
        {
            mediationBinder.
                BindView<CurrentAvatarView>().
                ToMediator<CurrentAvatarMediator>();
            
            mediationBinder.
                BindView<ChooseAvatarButton>().
                ToMediator<ChooseAvatarMediator>().
                ToMediator<HButtonSoundMediator>();

            mediationBinder.
                BindView<AvatarsWindowButton>().
                ToMediator<AvatarsWindowButtonMediator>().
                ToMediator<HButtonSoundMediator>();
        }

        #endregion
    }
}
