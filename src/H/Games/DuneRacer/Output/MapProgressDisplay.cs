/*
 * Drives an Animator "shown" bool so the map progress display appears when a level starts or is
 * continued, and hides when the level finishes or the player dies. Four controller events are
 * subscribed in OnEnable and removed in OnDisable. Each handler only sets the same bool, so the
 * Animator's state machine decides how each transition looks. ResetForContinue, required by
 * IContinueAware, forces the hidden state outside of those events.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Levels;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class MapProgressDisplay : MonoBehaviour, IContinueAware
    {
        #region Public methods

        /// <summary>
        /// Forces the hidden state directly. A later OnLevelContinued event sets the bool back to
        /// true.
        /// </summary>
        public void ResetForContinue()
        {
            animator.SetBool(shownProperty, false);
        }

        #endregion

        #region Private methods

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        /// <summary>
        /// All four dependency fields must be assigned in the Inspector, because subscribing
        /// through a null reference throws here. OnDisable, by contrast, tolerates missing
        /// controllers.
        /// </summary>
        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
        }

        private void OnDisable()
        {
            // Controllers can be destroyed first during scene teardown. Unity's overloaded null
            // check then reports them as null, so unsubscribing is skipped rather than throwing.
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }

            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            }

            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            }

            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            }
        }

        private void ProcessLevelStarted()
        {
            animator.SetBool(shownProperty, true);
        }

        private void ProcessLevelContinued()
        {
            animator.SetBool(shownProperty, true);
        }

        /// <summary>
        /// Level and success are ignored, so the display hides after both wins and losses.
        /// </summary>
        private void ProcessLevelFinished(int level, bool success)
        {
            animator.SetBool(shownProperty, false);
        }

        private void ProcessPlayerDied()
        {
            animator.SetBool(shownProperty, false);
        }

        #endregion

        #region Inspector variables

        [Header("Dependencies")]
        [SerializeField] private LevelBeginController levelBeginController;
        [SerializeField] private LevelContinueController levelContinueController;
        [SerializeField] private LevelFinishController levelFinishController;
        [SerializeField] private PlayerHealthController playerHealthController;

        #endregion

        private Animator animator;

        /// <summary>
        /// Must match the bool parameter name in the Animator controller. Otherwise SetBool only
        /// logs a warning and nothing animates.
        /// </summary>
        private const string shownProperty = "shown";
    }
}
