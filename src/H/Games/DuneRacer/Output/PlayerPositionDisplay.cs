/*
 * Shows the player's race position as text, with an Animator bool fading the display in at level
 * start and out at level finish. On each position update it fires an "Update" trigger and swaps
 * the text halfway through updatePositionDuration. Only one swap is pending at a time, because a
 * new update cancels the previous coroutine before starting its own.
 */
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Levels;
using System.Collections;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class PlayerPositionDisplay : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            currentPositionController.OnPositionUpdated += ProcessPositionUpdated;
        }

        private void OnDisable()
        {
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }

            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            }

            if (currentPositionController != null)
            {
                currentPositionController.OnPositionUpdated -= ProcessPositionUpdated;
            }
        }

        private void ProcessLevelStarted()
        {
            animator.SetBool(shownProperty, true);
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            animator.SetBool(shownProperty, false);
        }

        private void ProcessPositionUpdated(int position, int lastPosition)
        {
            // StopAllCoroutines stops every coroutine on this component, and only
            // AnimatePositionChange runs here. A pending text swap is dropped, so the newest
            // values win. Example: updates to 3 and then 2 within half the duration write only the
            // text for 2.
            StopAllCoroutines();
            StartCoroutine(AnimatePositionChange(position, lastPosition));
        }

        private IEnumerator AnimatePositionChange(int position, int lastPosition)
        {
            animator.SetTrigger(UpdateTriggerProperty);

            // Example: an updatePositionDuration of 0.6 waits 0.3 s after the trigger before
            // changing the text.
            yield return new WaitForSeconds(updatePositionDuration / 2);

            // With the default format, position 2 and lastPosition 5 give "2/5". A format that
            // uses placeholders beyond {1} throws a FormatException here.
            currentPosition.text = string.Format(format, position, lastPosition);
        }

        #endregion

        #region Inspector variables

        [Header("Settings")]
        [SerializeField] private string format = "{0}/{1}";

        [SerializeField] private float updatePositionDuration;

        [Header("Dependencies")]
        [SerializeField] private TextMesh currentPosition;

        [SerializeField] private LevelBeginController levelBeginController;

        [SerializeField] private LevelFinishController levelFinishController;

        [SerializeField] private CurrentPositionController currentPositionController;

        #endregion

        #region Private variables

        private Animator animator;

        private const string shownProperty = "shown";

        /// <summary>
        /// Must match the trigger parameter name in the Animator controller.
        /// </summary>
        private const string UpdateTriggerProperty = "Update";

        #endregion
    }
}
