/*
 * Reward popup that shows the won item's icon. While it is shown, it spins two rosettes in
 * opposite directions forever using one DOTween sequence. Hiding kills that sequence and drops the
 * reference.
 */
using DG.Tweening;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    [RequireComponent(typeof(CanvasGroup))]
    public class RetentionBonusWindow : Window
    {
        [SerializeField] private Image itemIcon;
        [SerializeField] private Transform rightRosetteTransform;
        [SerializeField] private Transform leftRosetteTransform;
        [SerializeField] private float rosettesAngularLoopDuration = 10f;

        /// <summary>
        /// One full turn on Z, applied with LocalAxisAdd relative to the current rotation, so each
        /// loop carries on from where the last one ended. Linear easing keeps the speed even across
        /// the loop seam.
        /// </summary>
        private readonly Vector3 fullLapRotationValue = new Vector3(0f, 0f, 360f);
        private Sequence rosettesSequence;

        public void SetIcon(Sprite icon)
        {
            itemIcon.sprite = icon;
            gameObject.SetActive(true);
        }

        protected override void OnShow()
        {
            StartAnimations();
        }

        private void StartAnimations()
        {
            rosettesSequence = DOTween.Sequence();
            rosettesSequence.Append(rightRosetteTransform.DOBlendableLocalRotateBy(fullLapRotationValue, rosettesAngularLoopDuration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            rosettesSequence.Join(leftRosetteTransform.DOBlendableLocalRotateBy(fullLapRotationValue * -1f, rosettesAngularLoopDuration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            // -1 loops the sequence forever, until OnHide kills it.
            rosettesSequence.SetLoops(-1);
            rosettesSequence.Play();
        }

        protected override void OnHide()
        {
            if (rosettesSequence != null)
            {
                rosettesSequence.Kill();
                // Clearing the reference makes a second OnHide do nothing.
                rosettesSequence = null;
            }
        }
    }
}
