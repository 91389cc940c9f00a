/*
 * Fills in and shows the end-of-level result table when a level finishes, and hides it when the
 * result is dismissed. On OnLevelFinished, a coroutine waits one frame, then sets the title and
 * buttons and fetches finishing times from BotsTimeController. It fills three top rows, with the
 * player at its finish position and bots around it. A player outside the top three gets an extra
 * last row. Skipping a failed level is offered only when the skip item allows it and a reward ad
 * is ready, and offering it sends an analytics event.
 */
using H.Games.DuneRacer.Configs.Store.Categories;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Levels;
using CalsaLio;
using CalsaLio.API;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output.Results
{
    [RequireComponent(typeof(Animator))]
    public class ResultScreen : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            animator = GetComponent<Animator>();
            // Built once and reused for every skip-button analytics event.
            st1Param = new AnalyticsParamData("st1", "gameplay");
        }
        private void OnEnable()
        {
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            levelFinishController.OnResultHidden += ProcessResultHidden;
        }

        private void OnDisable()
        {
            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
                levelFinishController.OnResultHidden -= ProcessResultHidden;
            }
        }

        private void ProcessResultHidden()
        {
            HideButtons();
            animator.SetBool(shownProperty, false);
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            StartCoroutine(UpdateWindow(level, success));

        }

        private IEnumerator UpdateWindow(int level, bool success)
        {
            // Yielding null defers the rest to the next frame, after every other OnLevelFinished
            // handler of the current frame has finished.
            yield return null;

            UpdateTitle(success);
            UpdateButtons(level, success);

            // Entries 0 to 2 fill the top rows in table order, and the last entry becomes the
            // player's time when the player finishes outside the top three.
            float[] times = botsTimeController.CalculateTimes();

            // Example: with FinishPosition 2, row 0 shows bot 0, row 1 the player and row 2 bot 1.
            // With FinishPosition 5, rows 0 to 2 show bots 0, 1 and 2.
            for (int i = 0; i < 3; i++)
            {
                if (levelFinishController.FinishPosition == i + 1)
                {
                    // We are here
                    SetPlayerRow(rows[i], times[i]);
                }
                else if (levelFinishController.FinishPosition < i + 1)
                {
                    // The player occupies a row above this one, so the bot index is shifted down
                    // by one to avoid skipping a bot.
                    SetBotRow(rows[i], times[i], i - 1);
                }
                else
                {
                    SetBotRow(rows[i], times[i], i);
                }
            }

            // The empty row and the last row are hidden only through CanvasGroup alpha. Their
            // objects stay active.
            if (levelFinishController.FinishPosition <= 3)
            {
                emptyRow.RowCanvas.alpha = 0;
                lastRow.RowCanvas.alpha = 0;
            }
            else
            {
                emptyRow.RowCanvas.alpha = 1;
                lastRow.RowCanvas.alpha = 1;
                // Only this path writes Position text. The top three rows keep whatever Position
                // text they already show.
                SetPlayerLastRow(lastRow, times.Last());
            }

            animator.SetBool(shownProperty, true);
        }

        /// <summary>
        /// Example: a failure at FinishPosition 3 shows closeFailTitle, and a failure at 4 shows
        /// simpleFailTitle. Success always uses the victory texts, whatever the position.
        /// </summary>
        private void UpdateTitle(bool success)
        {
            if (success)
            {
                title.text = victoryTitle;
                subtitle.text = victorySubtitle;
            }
            else if (levelFinishController.FinishPosition <= 3)
            {
                title.text = closeFailTitle;
                subtitle.text = failSubtitle;
            }
            else
            {
                title.text = simpleFailTitle;
                subtitle.text = failSubtitle;
            }
        }

        private void HideButtons()
        {
            UpdateButton(nextLevelButton, false);
            UpdateButton(skipLevelButton, false);
            UpdateButton(restartLevelButton, false);
        }

        private void UpdateButtons(int level, bool success)
        {
            var canPaySkip = skipLevelControllerBehaviour.Item.CanSkipLevelOnFinish();
            var hasSkipAd = HApi.Utils.IsCustomRewardAdReady();
            // Skip is shown only when both the item allows skipping on finish and a custom reward
            // ad is ready.
            var showSkip = canPaySkip && hasSkipAd;
            UpdateButton(nextLevelButton, success);
            UpdateButton(skipLevelButton, !success && showSkip);
            UpdateButton(restartLevelButton, !success);

            if (!success && showSkip)
            {
                // The level number is sent as "value" together with the shared st1 parameter, once
                // each time the skip button is offered.
                AnalyticsParamData levelParam = new AnalyticsParamData("value", level);
                HApi.Utils.SendAnalyticsEvent("show_skip_button", st1Param, levelParam);
            }
        }

        private void UpdateButton(Button button, bool active)
        {
            // Buttons are shown or hidden by toggling their whole GameObject.
            button.gameObject.SetActive(active);
        }

        private void SetPlayerRow(ResultTableRow row, float time)
        {
            // The active skin is found by the category's name and then resolved to its item config
            // for the flag sprite and colour.
            var activeSkin = HApi.Economy.GetActiveCustomizationItemID(skinCategoryConfig.Name);
            var skinItemConfig = skinCategoryConfig.GetItem(activeSkin);

            row.Flag.sprite = skinItemConfig.SkinSprite;
            row.Flag.color = skinItemConfig.SkinColor.Default;
            row.Name.text = playerName;
            row.RowImage.sprite = playerRow;
            row.Time.text = Format(time);
        }

        private void SetPlayerLastRow(ResultTableRow row, float time)
        {
            SetPlayerRow(row, time);
            // Example: FinishPosition 7 with the default positionFormat gives "7.".
            row.Position.text = string.Format(positionFormat, levelFinishController.FinishPosition);
        }

        private void SetBotRow(ResultTableRow row, float time, int index)
        {
            // The index is a bot ranking, already shifted past the player's slot by UpdateWindow.
            BotController bot = botsController.GetBotAtPosition(index);

            row.Flag.sprite = bot.SkinConfig.SkinSprite;
            row.Flag.color = bot.SkinConfig.SkinColor.Default;
            row.Name.text = bot.SkinConfig.BotName;
            row.RowImage.sprite = defaultRow;
            row.Time.text = Format(time);
        }

        private string Format(float time)
        {
            // Example: 75.4321 s gives minutes 1, seconds 15 and milliseconds 432, formatted as
            // "1:15:432". The third field is milliseconds, even though it is separated by a colon.
            int minutes = Mathf.FloorToInt(time / 60);
            int seconds = Mathf.FloorToInt(time - minutes * 60);
            int miliseconds = Mathf.FloorToInt((time - minutes * 60 - seconds) * 1000);

            return string.Format("{0:0}:{1:00}:{2:000}", minutes, seconds, miliseconds);
        }

        #endregion

        #region Inspector variables

        [Header("Settings")]
        [SerializeField] private string positionFormat = "{0}.";

        [SerializeField] private string playerName = "YOU";

        [Header("Texts")]
        [SerializeField] private string victoryTitle = "Great!";

        [SerializeField] private string victorySubtitle = "Next level";

        [SerializeField] private string closeFailTitle = "So close!";

        [SerializeField] private string simpleFailTitle = "Failed";

        [SerializeField] private string failSubtitle = "Try again";

        [SerializeField] private Sprite playerRow;

        [SerializeField] private Sprite defaultRow;

        [Header("UI Elements")]
        [SerializeField] private ResultTableRow[] rows;

        [SerializeField] private ResultTableRow emptyRow;

        [SerializeField] private ResultTableRow lastRow;

        [SerializeField] private Text title;

        [SerializeField] private Text subtitle;

        [SerializeField] private Button nextLevelButton;

        [SerializeField] private Button skipLevelButton;

        [SerializeField] private Button restartLevelButton;

        [Header("Dependencies")]
        [SerializeField] private LevelFinishController levelFinishController;

        [SerializeField] private BotsController botsController;

        [SerializeField] private SkipLevelControllerBehaviour skipLevelControllerBehaviour;

        [SerializeField] private BotsTimeController botsTimeController;

        [SerializeField] private SkinCategoryConfig skinCategoryConfig;

        private Animator animator;

        private AnalyticsParamData st1Param;

        private const string shownProperty = "shown";
        #endregion
    }

    /// <summary>
    /// Inspector-assigned group of UI references that make up one row of the result table.
    /// </summary>
    [System.Serializable]
    public class ResultTableRow
    {
        public CanvasGroup RowCanvas;
        public Image RowImage;
        public Text Position;
        public Image Flag;
        public Text Name;
        public Text Time;
    }
}
