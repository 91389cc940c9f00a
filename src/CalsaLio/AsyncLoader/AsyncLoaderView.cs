/*
 * Fades a CanvasGroup overlay in and out and blocks input while shown. The overlay starts
 * invisible and lets clicks through.
 */
using DG.Tweening;
using UnityEngine;

namespace CalsaLio.AsyncLoader
{
    [RequireComponent(typeof(CanvasGroup))]
    public class AsyncLoaderView : MonoBehaviour
    {
        [SerializeField]
        private float fadeDuration = 0.25f;

        private CanvasGroup CanvasGroup => GetComponent<CanvasGroup>();

        private void Awake()
        {
            CanvasGroup.alpha = 0;
            CanvasGroup.blocksRaycasts = false;
        }

        public void Show(bool immediately)
        {
            // Killing running tweens stops a pending fade-out from fighting this fade-in.
            CanvasGroup.DOKill();
            CanvasGroup.blocksRaycasts = true;

            if (immediately)
            {
                CanvasGroup.alpha = 1;
            }
            else
            {
                // SetUpdate(true) runs the fade on unscaled time, so it still plays when
                // Time.timeScale is 0.
                CanvasGroup.DOFade(1, fadeDuration).SetUpdate(true);
            }
        }

        public void Hide()
        {
            CanvasGroup.DOKill();
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.DOFade(0, fadeDuration).SetUpdate(true);
        }
    }
}
