/*
 * A quest popup that shows progress as a sized bar, an optional row of streak dots and a confirm
 * button, and runs the reward-claim sequence. Show sets the texts and the bar, then closes either
 * by timer or when the game starts. ShowFullWindow also shows the dots and reveals the button
 * after 2 seconds. ShowWindowWithTransition runs a coroutine that shows the finished quest and
 * lights its dot; when the streak has ended, it turns the button into a claim button and stores
 * the next streak's first quest. Hide then either closes the window, or plays the claim effect and
 * reopens it for the new streak through ShowWindowWithNewStreak. Exceptions in Show,
 * ShowFullWindow, Hide and ShowWindowWithNewStreak are caught and close the window through
 * Disable.
 */
using System.Collections;
using ChooChoo.Audio;
using ChooChoo.QuestSystem;
using DG.Tweening;
using CalsaLio.Audio;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace ChooChoo
{
    public class QuestProgressBar : Window
    {
        [SerializeField]
        private float animationDelay;

        [SerializeField]
        private float autoCloseAfter;

        [Header("ProgressBar")]
        [SerializeField]
        private RectTransform bar;

        [Header("Confirm button")]
        [SerializeField]
        private Text buttonConfirm;

        [SerializeField]
        private Color buttonConfirmClaimColor;

        [SerializeField]
        private Color buttonConfirmDefaultColor;

        [SerializeField]
        private string buttonClaimText = "CLAIM";

        [SerializeField]
        private string buttonOkText = "OK";

        private Image buttonImage;

        /// <summary>
        /// Set by the coroutine to the next streak's award and shown by ShowWindowWithNewStreak
        /// after a claim; the coroutine's parameters of the same name shadow these fields.
        /// </summary>
        private Sprite currentAwardIcon;
        private string currentAwardName;

        /// <summary>
        /// SetWidth maps progress 0 to 1 linearly from minX to maxX and writes the result to the
        /// bar's sizeDelta.y.
        /// </summary>
        [SerializeField]
        private float maxX;

        [SerializeField]
        private float minX;

        /// <summary>
        /// Set only when a streak has finished; ShowWindowWithNewStreak consumes it and clears it
        /// to null.
        /// </summary>
        private QuestDetails nextStreakQuest;
        private string nextAwardName;

        private ProgressWindowDots progressWindowDots;
        private QuestRewardIcon questRewardIcon;

        private RewardTitle rewardTitle;

        [SerializeField]
        private GameObject rewardClaimedGlow;

        [SerializeField]
        private Text windowMessage;

        [SerializeField]
        private Text windowTitle;

        [SerializeField]
        private Text awardName;

        private Animator windowTitleAnim;

        private GameObject buttonConfirmObject;

        private QuestPopUp questPopUp;

        private void Awake()
        {
            // Passing true finds ProgressWindowDots even when its object is inactive, which it is
            // after Show hides the dots parent.
            progressWindowDots = gameObject.GetComponentInChildren<ProgressWindowDots>(true);
            windowTitleAnim = windowTitle.gameObject.GetComponent<Animator>();
            buttonImage = buttonConfirm.gameObject.GetComponentInParent<Image>();
            questRewardIcon = gameObject.GetComponentInChildren<QuestRewardIcon>();
            rewardTitle = gameObject.GetComponentInChildren<RewardTitle>();
            buttonConfirmObject = buttonConfirm.transform.parent.gameObject;
            questPopUp = gameObject.GetComponentInParent<QuestPopUp>();
        }

        public void Show(string title, string message, float progress, string awardName, bool animate = true, bool autoClose = true)
        {
            try
            {
                rewardClaimedGlow.SetActive(false);
                buttonImage.color = buttonConfirmDefaultColor;

                windowTitle.text = title;
                windowMessage.text = message;
                this.awardName.text = awardName;
                // Without a timed close, Hide is tied to game start; it is removed before being
                // added so repeated Show calls leave one handler.
                if (autoClose && autoCloseAfter > 0)
                {
                    Invoke("Hide", autoCloseAfter);
                }
                else
                {
                    GameController.Instance.OnGameStart -= Hide;
                    GameController.Instance.OnGameStart += Hide;
                }

                SetWidth(progress, animate);
                // The dots row is hidden for the plain window; ShowFullWindow turns it back on
                // after calling Show.
                progressWindowDots.transform.parent.gameObject.SetActive(false);

                AnimateShow();
            }
            catch
            {
                Disable();
            }
        }

        public void ShowFullWindow(string title, string message, float progress, int questsCount, int questsCompleted, string awardName, bool animate = true, bool autoClose = true)
        {
            try
            {
                Show(title, message, progress, awardName, animate, autoClose);
                ToggleConfirmButton(false);
                Invoke("ShowConfirmButton", 2f);
                progressWindowDots.transform.parent.gameObject.SetActive(true);
                // One more dot than questsCount is spawned; a streak goal of 3 gives dots 0 to 3,
                // which leaves room for the pointer move to StreakProgress + 1.
                progressWindowDots.Init(questsCount + 1, questsCompleted);
            }
            catch
            {
                Disable();
            }
        }

        public void ShowWindowWithTransition(QuestDetails previousQuest, QuestDetails currentQuest, Sprite currentAwardIcon, string currentAwardName, Sprite nextAwardIcon, string nextAwardName)
        {
            StartCoroutine(FullWindowAnimationSequence(previousQuest, currentQuest, currentAwardIcon, currentAwardName, nextAwardIcon, nextAwardName));
        }

        private void ToggleConfirmButton(bool isVisible)
        {
            buttonConfirmObject.SetActive(isVisible);
        }

        private void ShowConfirmButton()
        {
            ToggleConfirmButton(true);
        }

        private IEnumerator FullWindowAnimationSequence(QuestDetails previousQuest, QuestDetails currentQuest, Sprite currentAwardIcon, string currentAwardName, Sprite nextAwardIcon, string nextAwardName)
        {
            var nextStreakAvailable = false;

            if (currentQuest != null && currentQuest.StreakProgress == previousQuest.StreakProgress)
            {
                questRewardIcon.ReplaceImage(nextAwardIcon);
            }

            // If no current award is supplied, the next award's icon and name stand in for it.
            if (currentAwardIcon == null || currentAwardName == null)
            {
                currentAwardIcon = nextAwardIcon;
                currentAwardName = nextAwardName;
            }

            ShowFullWindow(previousQuest.Name, "已达成!", 1, previousQuest.StreakGoal, previousQuest.StreakProgress, currentAwardName, false, false);
            ToggleConfirmButton(false);
            // A streak counts as finished when there is no current quest or its StreakProgress
            // fell below the previous one; for example, previous 2 and current 0 takes the claim
            // path.
            if (currentQuest == null || currentQuest.StreakProgress < previousQuest.StreakProgress)
            {
                nextStreakAvailable = true;
                buttonConfirm.text = "获取";
                buttonImage.color = buttonConfirmClaimColor;
                nextStreakQuest = currentQuest;
                this.nextAwardName = nextAwardName;
            }

            string awardName;
            if (currentQuest == null || currentQuest.StreakProgress < previousQuest.StreakProgress)
            {
                // The fields receive the next award for the reopened window, while the parameters
                // still hold the award being claimed now.
                this.currentAwardIcon = nextAwardIcon;
                this.currentAwardName = nextAwardName;
                questRewardIcon.ReplaceImage(currentAwardIcon);
                awardName = currentAwardName;
            }
            else
            {
                awardName = nextAwardName;
                questRewardIcon.ReplaceImage(nextAwardIcon);
            }

            rewardTitle.SetTitle(awardName);
            // The dot lights and the pointer slides only after a 2 second pause.
            yield return new WaitForSeconds(2f);

            progressWindowDots.LighUpDot(previousQuest.StreakProgress);
            progressWindowDots.MovePointerToDotSmooth(previousQuest.StreakProgress + 1);

            ToggleConfirmButton(true);

            // On the claim path the coroutine stops here, leaving the claim button up until Hide;
            // otherwise the window switches in place to the next quest with an empty bar.
            if (nextStreakAvailable)
            {
                yield break;
            }

            windowTitle.text = currentQuest.Name;
            windowTitleAnim.Play("QuestTitleChanged");
            SetWidth(0f, false);
            windowMessage.text = "0/" + currentQuest.QuestGoal;
        }

        private void SetWidth(float percent, bool animate = true)
        {
            // Clamping keeps the bar between minX and maxX; a progress of 1.4 is drawn as 1.
            percent = Mathf.Clamp01(percent);
            var tweenDuration = animate ? 0.7f : 0f;

            // The first tween goes to the current size and serves only as a delay of
            // animationDelay; the real tween starts on completion. With minX 100, maxX 300 and
            // percent 0.5, the target height is 200.
            bar.DOSizeDelta(bar.sizeDelta, animate ? animationDelay : 0f)
                .OnComplete(() =>
                {
                    bar.DOSizeDelta(new Vector2(bar.sizeDelta.x, percent * (maxX - minX) + minX), tweenDuration).SetEase(Ease.InOutFlash);
                });
        }

        public void Hide()
        {
            try
            {
                // The claim branch is chosen by comparing the button label with buttonClaimText,
                // so the label set when a streak finishes has to equal that field.
                if (buttonConfirm.text == buttonClaimText)
                {
                    rewardClaimedGlow.SetActive(true);
                    AudioController.Instance.PlaySound(SoundType.AwardGranted);

                    // Claim timing: the hide animation starts at 1 s, the window is deactivated at
                    // 1.8 s with the background left on, and the new-streak window opens at 2 s.
                    Invoke("AnimateHide", 1f);
                    Invoke("DisableWithoutBackground", 1.8f);
                    Invoke("ShowWindowWithNewStreak", 2f);
                    ToggleConfirmButton(false);
                }
                else
                {
                    AnimateHide();
                    // The normal close animates out and then disables the window and the
                    // background after 0.3 s.
                    Invoke("Disable", 0.3f);
                }
            }
            catch
            {
                Disable();
            }
            // This runs after both branches and after the catch, so the button is always hidden
            // once Hide returns.
            ToggleConfirmButton(false);
        }

        private void ShowWindowWithNewStreak()
        {
            try
            {
                if (nextStreakQuest == null)
                {
                    Debug.Log("No nextStreakQuest for new quest window after reward claim");
                    Disable();
                    return;
                }

                ToggleConfirmButton(false);
                // Reactivation is needed because DisableWithoutBackground turned the object off;
                // the background was never toggled, so it stays visible.
                gameObject.SetActive(true);

                // Dots are cleared first because Init appends to the existing list.
                progressWindowDots.ClearDots();

                rewardTitle.SetTitle(currentAwardName);
                
                ShowFullWindow(nextStreakQuest.Name, "0/" + nextStreakQuest.StreakGoal, 0, nextStreakQuest.StreakGoal,
                    nextStreakQuest.StreakProgress, nextAwardName, false, false);

                // This replaces the message ShowFullWindow set from the streak goal with the quest
                // goal.
                windowMessage.text = "0/" + nextStreakQuest.QuestGoal;

                nextStreakQuest = null;
                nextAwardName = string.Empty;
                // Restoring the OK label makes the next Hide take the normal close branch.
                buttonConfirm.text = buttonOkText;
                questRewardIcon.ReplaceImage(currentAwardIcon);
                progressWindowDots.MovePointerToDot(0);

                AnimateShow();
                Invoke("ShowConfirmButton", 2f);
            }
            catch
            {
                Disable();
            }
        }

        private void DisableWithoutBackground()
        {
            gameObject.SetActive(false);
        }

        private void Disable()
        {
            questPopUp.ToggleBackground(false);
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // This removes the handler that Show may have added; any exception during removal is
            // swallowed.
            try
            {
                GameController.Instance.OnGameStart -= Hide;
            }
            catch
            {
            }
        }
    }
}
