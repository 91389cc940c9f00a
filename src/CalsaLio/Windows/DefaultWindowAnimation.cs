/*
 * Default window transition: it slides the window in from above while fading it in, and slides it
 * out downward while fading it out. Both animations run as DOTween sequences, and each call
 * returns the sequence length so WindowModel knows how long to wait before destroying or disabling
 * the window.
 */
using DG.Tweening;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class DefaultWindowAnimation : IWindowAnimation
    {
        private const float DURATION = 0.3f;

        private readonly RectTransform rectTransform;
        private readonly RectTransform parentRectTransform;
        private readonly CanvasGroup canvasGroup;

        public DefaultWindowAnimation(RectTransform rectTransform, CanvasGroup canvasGroup)
        {
            this.rectTransform = rectTransform;
            parentRectTransform = rectTransform.parent as RectTransform;
            this.canvasGroup = canvasGroup;
        }

        /// <summary>
        /// Half the parent's height plus half the window's height puts the window's centre just
        /// past the parent's edge. For example, a parent of 1920 and a window of 800 give 1360.
        /// </summary>
        private float OffscreenPosition => (parentRectTransform.sizeDelta.y + rectTransform.sizeDelta.y) / 2;

        public float Show()
        {
            rectTransform.localPosition = new Vector3(0, OffscreenPosition, 0);
            canvasGroup.alpha = 0;

            // The position and alpha are reset first so every show starts off-screen and
            // transparent. The two 0.3 s tweens are joined, so they run together and the returned
            // length is 0.3 s.
            return DOTween.Sequence()
                .Join(rectTransform.DOLocalMoveY(0, DURATION).SetEase(Ease.OutBack))
                .Join(canvasGroup.DOFade(1, DURATION).SetEase(Ease.OutBack))
                .SetUpdate(true)
                .Duration();
        }

        public float Hide()
        {
            // Hide starts from wherever the window currently is and exits below, to the negative
            // offset.
            return DOTween.Sequence()
                .Join(rectTransform.DOLocalMoveY(-OffscreenPosition, DURATION).SetEase(Ease.InBack))
                .Join(canvasGroup.DOFade(0, DURATION).SetEase(Ease.InBack))
                .SetUpdate(true)
                .Duration();
        }
    }
}
