/*
 * Links a choose button to the profile. On register, it loads the sprite for the button's id and
 * starts following avatar changes. A click writes that id to the profile, whose change signal then
 * updates the frame on every registered button.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Profile.Avatars
{
    public class ChooseAvatarMediator : HButtonMediator<ChooseAvatarButton>
    {
        #region Fields

        [Inject]
        private IProfileModel profile;
        
        [Inject]
        private AvatarsFactory avatarsFactory;

        #endregion
        

        #region Callbacks

        public override void OnRegister()
        {
            base.OnRegister();
            
            profile.OnAvatar.AddListener(OnChangeCurrentAvatar);
            
            ConstructButton();
        }

        #endregion


        #region Button construction

        private void ConstructButton()
        {
            Sprite buttonSpirite = avatarsFactory.GetAvatar(View.AvatarId);
            View.SetSprite(buttonSpirite);
            
            OnChangeCurrentAvatar(profile.Avatar);
        }
        
        private void OnChangeCurrentAvatar(int avatarId)
        {
            // Example: after avatar 2 is chosen, the button with id 2 shows its frame and every
            // other registered button hides its frame.
            View.IsCurrent = avatarId == View.AvatarId;
        }

        #endregion


        #region On click

        protected override void OnClick()
        {
            profile.Avatar = View.AvatarId;
        }

        #endregion


        #region Removing

        public override void OnRemove()
        {
            base.OnRemove();
            
            // Unsubscribing keeps a removed button from receiving later avatar changes.
            profile.OnAvatar.RemoveListener(OnChangeCurrentAvatar);
        }

        #endregion
    }
}
