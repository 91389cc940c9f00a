/*
 * Signal carrying the newly chosen avatar id as an int.
 */
using CalsaLio.Strange;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarChangedSignal : HSignal<int>
    {
    }
}
