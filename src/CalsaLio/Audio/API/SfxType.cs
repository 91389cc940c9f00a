/*
 * Built-in sound effects. Each name is also its clip's resource name under "Sfx/".
 */
namespace CalsaLio.Audio.API
{
    public enum SfxType
    {
        Click,
        WindowShow,
        WindowHide,
        Locked,
        CoinRewardIntro,
        CoinRewardExplode
    }
}
