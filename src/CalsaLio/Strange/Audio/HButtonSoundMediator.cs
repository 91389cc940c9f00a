/*
 * Plays the click sound effect on every click of the HButton view it mediates.
 */
using CalsaLio.Audio.API;

namespace CalsaLio.Strange.Audio
{
    public class HButtonSoundMediator : HMediator<HButton>
    {
        [Inject]
        private IAudioPlayerModel audioPlayer;

        public override void OnRegister()
        {
            // This adds one listener next to the button's others, without replacing any.
            View.MyButton.onClick.AddListener(PlayClickSound);
        }

        public override void OnRemove()
        {
            View.MyButton.onClick.RemoveListener(PlayClickSound);
        }

        private void PlayClickSound()
        {
            audioPlayer.PlaySfx(SfxType.Click);
        }
    }
}
