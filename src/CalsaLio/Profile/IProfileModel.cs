/*
 * The contract for the player's nickname and avatar, with change signals and Init.
 */
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;

namespace CalsaLio.Profile
{
    public interface IProfileModel
    {
        NicknameChangedSignal OnNickname { get; }
        AvatarChangedSignal OnAvatar { get; }
        string Nickname { get; set; }
        int Avatar { get; set; }
        void Init();
    }
}
