/*
 * Links the bonus window's animation events to sound and closing: an intro sound when the
 * animation starts, an explosion sound for each explosion, and a hide request to the window model
 * when the animation ends. OnRemove unsubscribes the same three handlers, so none of them runs
 * after removal.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;
using CalsaLio.Windows;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusWindowMediator : HMediator<CurrencyBonusWindow>
    {
        [Inject]
        private IWindowModel windowModel;
        [Inject]
        private IAudioPlayerModel audioPlayer;

        public override void OnRegister()
        {
            View.OnStartAnimation += PlayIntroSound;
            View.OnExplode += PlayExplosionSound;
            View.OnFinishAnimation += CloseWindow;
        }

        private void PlayIntroSound()
        {
            audioPlayer.PlaySfx(SfxType.CoinRewardIntro);
        }

        private void PlayExplosionSound()
        {
            audioPlayer.PlaySfx(SfxType.CoinRewardExplode);
        }

        private void CloseWindow()
        {
            this.windowModel.Hide(View, true);
        }

        public override void OnRemove()
        {
            View.OnStartAnimation -= PlayIntroSound;
            View.OnExplode -= PlayExplosionSound;
            View.OnFinishAnimation -= CloseWindow;
        }
    }
}
