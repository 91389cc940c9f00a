/*
 * Countdown label that raises OnEnableView whenever its GameObject becomes active. It deactivates
 * itself as soon as the remaining seconds reach zero.
 */
using CalsaLio.Utils.Extensions;
using CalsaLio.Utils.UI;
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusTimerView : View
    {
        public event UnityAction OnEnableView;

        [SerializeField] private TimerField timerField;

        protected void OnEnable()
        {
            OnEnableView.Dispatch();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void SetBonusSecondsLeft(int seconds)
        {
            // At zero the bonus can be claimed, so the countdown disappears instead of showing an
            // empty time.
            if (seconds == 0)
            {
                Hide();
                return;
            }

            var span = TimeSpan.FromSeconds(seconds);
            timerField.SetTime(span);
        }
    }
}
