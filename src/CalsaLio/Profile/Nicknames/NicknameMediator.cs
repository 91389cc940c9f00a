/*
 * Links the nickname input and the profile in both directions. Model changes are written into the
 * field, and finished edits are written back to the model.
 */
using CalsaLio.Strange;

namespace CalsaLio.Profile.Nicknames
{
    public class NicknameMediator : HMediator<NicknameView>
    {
        #region Fields
        
        [Inject]
        private IProfileModel profile;

        #endregion
        

        #region Callbacks

        public override void OnRegister()
        {
            SetNickname(profile.Nickname);
            
            profile.OnNickname.AddListener(SetNickname);
            View.OnInput += OnInput;
        }

        #endregion


        #region Updating

        private void SetNickname(string nickname)
        {
            View.Nickname = nickname;
        }

        #endregion


        #region On input

        private void OnInput(string nickname)
        {
            profile.Nickname = nickname;
            
            // The model trims the input and keeps the old name when the input is blank. Example:
            // typing "  Ace " stores "Ace", so the field is reset to the stored value.
            if (!nickname.Equals(profile.Nickname))
            {
                View.Nickname = profile.Nickname;
            }
        }

        #endregion


        #region Destroying

        public override void OnRemove()
        {
            profile.OnNickname.RemoveListener(SetNickname);
            View.OnInput -= OnInput;
        }

        #endregion
    }
}
