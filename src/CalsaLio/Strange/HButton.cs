/*
 * A StrangeIoC view for a required Button. It caches the Button, can hide itself with or without a
 * scale animation, and can make the button non-interactable.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Strange
{
    [RequireComponent(typeof(Button))]
    public class HButton : View
    {
        #region Fields

        private const float HIDE_DURATION = 0.25f;

        private Button myButton;

        #endregion


        #region Properties

        /// <summary>
        /// Fetched on first access, then reused.
        /// </summary>
        public Button MyButton => myButton ??= GetComponent<Button>();

        #endregion


        #region Public methods

        public void Hide(bool animated)
        {
            if (!animated)
            {
                gameObject.SetActive(false);
                return;
            }

            // Runs on unscaled time, so it still finishes while the game is paused. The scale
            // stays at 0 afterwards, and PauseButton.Show resets it.
            transform.DOScale(0f, HIDE_DURATION).SetEase(Ease.InBack).SetUpdate(true)
                .OnComplete(() => gameObject.SetActive(false));
        }

        public void DisableButton()
        {
            MyButton.interactable = false;
        }

        #endregion
    }
}
