/*
 * Displays a timed bonus on a clickable button. BuildView sets the icon, the amount badge and the
 * starting countdown. SetSecondsToCollect updates the countdown and switches the button to its
 * ready state once the countdown reaches zero. SetReadyToCollect toggles button interactivity and
 * the header text, and starts or stops a looping DOTween wobble on the icon. The animation
 * sequence is the only state kept between calls, and it is killed before every restart and
 * whenever the button leaves the ready state.
 */
using DG.Tweening;
using CalsaLio.Utils.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusButton : CalsaLio.Strange.HButton
    {
        [SerializeField] private Image bonusIcon;
        [SerializeField] private Text headerField;
        [SerializeField] private TimerField timerField;
        [SerializeField] private GameObject amountInfoGroup;
        [SerializeField] private Text amountInfoField;

        [Header("Texts settings")]
        [SerializeField] private string unactiveHeaderText = "Next free gift";
        [SerializeField] private string activeHeaderText = "Your gift is ready";
        [SerializeField] private string activeTimerText = "Claim and\nuse!";

        [Header("Active animation settings")]
        [SerializeField] private float activeAnimationDelay = 1f;
        [SerializeField] private float activeAnimationDuration = 0.25f;
        [SerializeField] private float activeAnimationRotation = 25f;
        [SerializeField] private float activeAnimationScale = 1.1f;

        private Sequence activeAnimationSequence;

        public void BuildView(Sprite sprite, int secondsToCollect, int amount)
        {
            bonusIcon.sprite = sprite;
            SetReadyToCollect(false);
            SetSecondsToCollect(secondsToCollect);

            // The badge appears only for amounts above one, e.g. 250 shows "+250". An amount of
            // one or less hides the badge.
            if (amount > 1)
            {
                amountInfoGroup.gameObject.SetActive(true);
                amountInfoField.text = string.Format("+{0:0}", amount);
            }
            else
            {
                amountInfoGroup.gameObject.SetActive(false);
            }
        }

        public void SetSecondsToCollect(int seconds)
        {
            // Only exactly zero counts as finished, and it switches the button to the ready state
            // instead of showing an empty timer.
            if (seconds == 0)
            {
                SetReadyToCollect(true);
                return;
            }

            TimeSpan span = TimeSpan.FromSeconds(seconds);
            timerField.SetTime(span);
        }

        public void SetReadyToCollect(bool isReady)
        {
            MyButton.interactable = isReady;

            if (isReady)
            {
                headerField.text = activeHeaderText;
                // Text typed into the inspector can hold a literal backslash-n, and this turns it
                // into a real line break.
                timerField.SetText(activeTimerText.Replace("\\n", "\n"));
                StartActiveAnimation();
            }
            else
            {
                headerField.text = unactiveHeaderText;
                StopActiveAnimation();
            }
        }

        private void StartActiveAnimation()
        {
            StopActiveAnimation();
            // Each half of the wobble (out and back) takes half the configured duration. For
            // example, 0.25 gives two 0.125 s steps, so one cycle lasts the full duration, plus
            // any delay.
            float animTime = activeAnimationDuration * 0.5f;
            activeAnimationSequence = DOTween.Sequence();
            // Rotation out and the Join-ed scale up run together, then both return to zero
            // rotation and unit scale.
            activeAnimationSequence.Append(bonusIcon.transform.DOLocalRotate(new Vector3(0f, 0f, activeAnimationRotation), animTime).SetDelay(activeAnimationDelay));
            activeAnimationSequence.Join(bonusIcon.transform.DOScale(Vector3.one * activeAnimationScale, animTime));
            activeAnimationSequence.Append(bonusIcon.transform.DOLocalRotate(Vector3.zero, animTime));
            activeAnimationSequence.Join(bonusIcon.transform.DOScale(Vector3.one, animTime));
            // int.MaxValue loops make the wobble effectively endless until StopActiveAnimation
            // kills it.
            activeAnimationSequence.SetLoops(int.MaxValue);
            activeAnimationSequence.Play();
        }

        private void StopActiveAnimation()
        {
            if (activeAnimationSequence != null)
            {
                // Kill(true) completes the sequence before killing it, so the icon is left at its
                // end pose (rotation zero, scale one) rather than frozen mid-wobble.
                activeAnimationSequence.Kill(true);
            }
        }
    }
}
