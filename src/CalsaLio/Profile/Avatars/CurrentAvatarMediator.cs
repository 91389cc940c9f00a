/*
 * Keeps a CurrentAvatarView showing the profile's avatar sprite. It draws the stored avatar on
 * register and redraws it on each avatar change until the view is removed.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Profile.Avatars
{
    public class CurrentAvatarMediator : HMediator<CurrentAvatarView>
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
            profile.OnAvatar.AddListener(ChangeAvatarSprite);
            ChangeAvatarSprite(profile.Avatar);
        }

        #endregion


        #region On avatar changed

        private void ChangeAvatarSprite(int avatarID)
        {
            // The sprite is null when the id is not below the factory's avatar count.
            Sprite sprite = avatarsFactory.GetAvatar(avatarID);
            View.SetSprite(sprite);
        }

        #endregion


        #region Destroying

        public override void OnRemove()
        {
            profile.OnAvatar.RemoveListener(ChangeAvatarSprite);
        }

        #endregion
    }
}
