/*
 * Keeps the skip count in step with play, using the inspector thresholds: a death or an
 * unsuccessful level finish adds one failed game, and each OnLevelUpdated resets the count to
 * zero. Handlers go through Item, so the first event builds the controller if nothing read Item
 * earlier.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Levels
{
    public class SkipLevelControllerBehaviour : MonoBehaviourWrapper<SkipLevelController>
    {
        [Header("Settings")]
        [SerializeField] private int gamesBeforeSkipOnDeath;
        [SerializeField] private int gamesBeforeSkipOnFinish;

        [Header("Dependencies")]
        [SerializeField] private PlayerHealthController playerHealthController;
        [SerializeField] private LevelFinishController levelFinishController;
        [SerializeField] private LevelController levelController;

        protected override void Init()
        {
            item = new SkipLevelController(gamesBeforeSkipOnDeath, gamesBeforeSkipOnFinish);
        }

        /// <summary>
        /// Subscribed only while enabled, so a disabled behaviour counts nothing.
        /// </summary>
        private void OnEnable()
        {
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            levelController.OnLevelUpdated += ProcessLevelUpdated;
        }

        private void OnDisable()
        {
            playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            levelController.OnLevelUpdated -= ProcessLevelUpdated;
        }

        private void ProcessPlayerDied()
        {
            Item.AddFailedGame();
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            // A successful finish leaves the count as it is.
            if (!success)
            {
                Item.AddFailedGame();
            }
        }

        private void ProcessLevelUpdated(int level)
        {
            // The level number is ignored; every update clears the count.
            Item.Reset();
        }
    }
}
