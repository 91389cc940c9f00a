/*
 * Ends the game through the gameplay controller when the health controller reports death, and
 * exposes coroutines that wait on the continue controller to prepare a game or reset for a
 * continue.
 */
using H.Games.DuneRacer.Core;
using H.Games.DuneRacer.Gameplay.Player;

using System.Collections;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay
{
    public class GameMainController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private ContinueController continueController;

        [SerializeField]
        private GameplayController gameplayController;

        [SerializeField]
        private PlayerHealthController playerHealthController;

        private void OnEnable()
        {
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
        }

        private void OnDisable()
        {
            // During teardown the health controller can already be destroyed, so unsubscribing is
            // skipped then.
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            }
        }

        private void ProcessPlayerDied()
        {
            gameplayController.EndGame();
        }

        public IEnumerator PrepareGame()
        {
            yield return continueController.Prepare();
        }

        public IEnumerator ContinueGame()
        {
            yield return continueController.ResetForContinue();
        }
    }
}
