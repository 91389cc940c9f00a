/*
 * Stores the player's nickname and avatar id in HPlayerPrefs under fixed keys, dispatching a
 * change signal after each write. Init gives a first-run player a random nickname from
 * NicknamesConfig and a random avatar id, and leaves any saved values untouched. Nickname writes
 * are validated: the value is trimmed, and the current name is kept when the result is empty.
 */
using CalsaLio.Config;
 using CalsaLio.Profile.Avatars;
 using CalsaLio.Profile.Nicknames;
 using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Profile
{
     [UsedImplicitly]
    public class ProfileModel : IProfileModel
     {
         #region Fields
         
         /// <summary>
         /// nameof yields simple names, so the keys are "CalsaLio.Profile.Nickname" and
         /// "CalsaLio.Profile.Avatar".
         /// </summary>
         private const string NICKNAME_KEY = nameof(CalsaLio) + "." + nameof(Profile) + "." + nameof(Nickname);
         private const string AVATAR_KEY = nameof(CalsaLio) + "." + nameof(Profile) + "." + nameof(Avatar);
         
         [Inject]
         private IConfigService config;
         
         [Inject]
         private AvatarsFactory avatarsFactory;

         #endregion
         
         
         #region Signals

         [Inject]
         public Nicknames.NicknameChangedSignal OnNickname { get; private set; }

         [Inject]
         public Avatars.AvatarChangedSignal OnAvatar { get; private set; }

         #endregion
         

         #region API

         public string Nickname
         {
             get => HPlayerPrefs.GetString(NICKNAME_KEY);
             set
             {
                 string validatedNickname = GetValidatedNickname(value);
                 HPlayerPrefs.SetString(NICKNAME_KEY, validatedNickname);
                 
                 // Listeners receive the validated value, not the raw input.
                 OnNickname.Dispatch(validatedNickname);
             }
         }
         
         public int Avatar
         {
             get => HPlayerPrefs.GetInt(AVATAR_KEY);
             set
             {
                 HPlayerPrefs.SetInt(AVATAR_KEY, value);
                 
                 OnAvatar.Dispatch(value);
             }
         }

         public void Init()
         {
             Debug.Log($"[Profile] Initializing...");
             
             if (!HPlayerPrefs.HasKey(NICKNAME_KEY))
             {
                 Nickname = config.GetConfig<NicknamesConfig>().GetRandomNickname();
             }
             
             if (!HPlayerPrefs.HasKey(AVATAR_KEY))
             {
                 // Integer Random.Range excludes the maximum, so with 5 sprites the id is between
                 // 0 and 4.
                 Avatar = Random.Range(0, avatarsFactory.AvatarsCount);
             }
         }

         #endregion


         #region Values validation

         private string GetValidatedNickname(string value)
         {
             string validatedNickname = value.Trim();
             // Example: " Bo " becomes "Bo", while "   " returns the name already stored, so that
             // write leaves the nickname unchanged.
             return string.IsNullOrEmpty(validatedNickname) ? Nickname : validatedNickname;
         }

         #endregion
     }
}
