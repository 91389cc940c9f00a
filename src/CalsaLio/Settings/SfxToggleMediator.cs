/*
 * Syncs the sound-effects toggle with the audio player model, both ways.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
    public class SfxToggleMediator : HMediator<SfxToggle>
    {
        [Inject]
        private IAudioPlayerModel audioPlayer;

        public override void OnRegister()
        {
            // The toggle is set before the listener is added, so this initial value is not written
            // back into the model.
            View.MyToggle.isOn = audioPlayer.IsSfxEnabled;
            View.MyToggle.onValueChanged.AddListener(OnValueChanged);
        }

        public override void OnRemove()
        {
            // Unsubscribes, so a removed mediator no longer changes the setting.
            View.MyToggle.onValueChanged.RemoveListener(OnValueChanged);
        }

        private void OnValueChanged(bool isOn)
        {
            audioPlayer.IsSfxEnabled = isOn;
        }
    }
}
