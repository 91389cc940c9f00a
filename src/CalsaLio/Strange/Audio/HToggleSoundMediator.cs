/*
 * Plays the click sound effect whenever a toggle changes, whether it turns on or off.
 */
using CalsaLio.Audio.API;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace CalsaLio.Strange.Audio
{
    public class HToggleSoundMediator : HMediator<View>
    {
        [Inject]
        private IAudioPlayerModel audioPlayer;

        private Toggle toggle;

        public override void OnRegister()
        {
            // The view must carry a Toggle. The reference is cached so that OnRemove detaches the
            // same instance.
            toggle = View.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(PlayClickSound);
        }

        public override void OnRemove()
        {
            toggle.onValueChanged.RemoveListener(PlayClickSound);
        }

        private void PlayClickSound(bool isOn)
        {
            audioPlayer.PlaySfx(SfxType.Click);
        }
    }
}
