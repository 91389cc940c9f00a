/*
 * Plays the start banner when a level begins and when a level is continued. Both handlers are
 * subscribed in OnEnable and removed in OnDisable. Each one writes the same start text into the
 * Text and fires the Animator's Show trigger, so beginning and continuing look the same.
 */
using H.Games.DuneRacer.Levels;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output
{
    public class StartLevelDisplay : MonoBehaviour
    {
        [SerializeField] private Text                   text;
        [SerializeField] private Animator               animator;
        [SerializeField] private LevelBeginController   levelBeginController;
        [SerializeField] private LevelContinueController levelContinueController;

        /// <summary>
        /// Set in the inspector and defaults to GO!; one value serves both events.
        /// </summary>
        [SerializeField] private string startText = "GO!";

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
        }

        private void OnDisable()
        {
            // Each controller is checked on its own, because either may already be destroyed when
            // this object is disabled.
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }
            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            }
        }

        private void ProcessLevelStarted()
        {
            text.text = startText;
            animator.SetTrigger("Show");
        }

        private void ProcessLevelContinued()
        {
            text.text = startText;
            animator.SetTrigger("Show");
        }
    }
}
