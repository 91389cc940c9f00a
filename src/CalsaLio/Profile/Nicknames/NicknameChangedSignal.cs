/*
 * Signal carrying the validated nickname just stored in the profile.
 */
using CalsaLio.Strange;

namespace CalsaLio.Profile.Nicknames
{
    public class NicknameChangedSignal : HSignal<string>
    {
    }
}
