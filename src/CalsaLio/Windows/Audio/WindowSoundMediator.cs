/*
 * Plays the window show and hide sound effects. The mediator subscribes to the Window's events
 * when it is registered and unsubscribes when it is removed.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Windows.Audio
{
    public class WindowSoundMediator : HMediator<WindowSound>
    {
        #region Fields

        [Inject]
        private IAudioPlayerModel audioPlayer;

        /// <summary>
        /// Cached at registration so that OnRemove unsubscribes from the same Window instance it
        /// subscribed to.
        /// </summary>
        private Window window;

        #endregion


        #region Callbacks

        public override void OnRegister()
        {
            window = View.Window;
            window.OnWindowShow += PlayShowSound;
            window.OnWindowHide += PlayHideSound;
        }

        public override void OnRemove()
        {
            window.OnWindowShow -= PlayShowSound;
            window.OnWindowHide -= PlayHideSound;
        }

        private void PlayShowSound()
        {
            audioPlayer.PlaySfx(SfxType.WindowShow);
        }

        private void PlayHideSound()
        {
            audioPlayer.PlaySfx(SfxType.WindowHide);
        }

        #endregion
    }
}
