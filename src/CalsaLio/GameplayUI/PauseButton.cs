/*
 * A button that pops in with an OutBack scale tween, running on unscaled time.
 */
using CalsaLio.Strange;
using DG.Tweening;
using UnityEngine;

namespace CalsaLio.GameplayUI
{
    public class PauseButton : HButton
    {
        private const float SHOW_DURATION = 0.25f;

        public void Show(float delay)
        {
            // Stops any running tween, such as a hide that would deactivate the object when it
            // completes.
            transform.DOKill();
            transform.localScale = Vector3.zero;
            gameObject.SetActive(true);
            transform.DOScale(1f, SHOW_DURATION).SetEase(Ease.OutBack).SetDelay(delay).SetUpdate(true);
        }
    }
}
