/*
 * Sound kinds for the ChooChoo audio code; AwardGranted is the only member.
 */
namespace ChooChoo.Audio
{
    public enum SoundType
    {
        AwardGranted
    }
}
