/*
 * Hides the pause button when a level finishes, and shows it again after showButtonDelay once the
 * result screen is hidden. The button is not assigned in the Inspector. It is found with
 * FindObjectOfType at Start and looked up again before each use if still missing. Handlers do
 * nothing when no PauseButton exists.
 */
using H.Games.DuneRacer.Levels;
using CalsaLio.GameplayUI;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class PauseButtonController : MonoBehaviour
    {
        #region Private methods

        private void Start()
        {
            InitButton();
        }

        /// <summary>
        /// FindObjectOfType searches the loaded scene, so the result is cached and the search
        /// repeats only while nothing has been found.
        /// </summary>
        private void InitButton()
        {
            if (pauseButton == null)
            {
                pauseButton = FindObjectOfType<PauseButton>();
            }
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

        private void ProcessLevelFinished(int level, bool success)
        {
            // Retried here because no PauseButton may have existed when Start ran.
            InitButton();
            if (pauseButton != null)
            {
                pauseButton.Hide(true);
            }
        }

        private void ProcessResultHidden()
        {
            InitButton();
            if (pauseButton != null)
            {
                // The delay comes straight from the Inspector setting and is passed unchanged.
                pauseButton.Show(showButtonDelay);
            }
        }
        #endregion

        #region Inspector variables

        [Header("Settings")]
        [SerializeField] private float showButtonDelay;

        [Header("Dependencies")]
        [SerializeField] private LevelFinishController levelFinishController;

        #endregion

        #region Private variables

        private PauseButton pauseButton;

        #endregion
    }
}
