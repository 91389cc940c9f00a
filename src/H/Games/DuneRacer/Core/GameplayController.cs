/*
 * OnLevelStarted starts the HApi game only once, raising OnGameStarted with it. EndGame either
 * continues at once when AlwaysContinue is set on the customizing component or reports a loss
 * through HApi. A continue, whether from HApi's OnGameContinue or from EndGame, runs
 * gameMainController's PrepareGame and then ContinueGame in one coroutine.
 */
using System.Collections;
using CalsaLio.API;
using H.Games.DuneRacer.Customizing;
using H.Games.DuneRacer.Gameplay;
using H.Games.DuneRacer.Levels;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Core
{
    // The game's side of the meta flow: the game starts at the first level start, ends at death, and a continue revives the player.
    public class GameplayController : MonoBehaviour
    {
        public UnityAction OnGameStarted;

        [Header("Dependencies")]
        [SerializeField] private LevelBeginController levelBeginController;
        [SerializeField] private GameMainController gameMainController;
        [SerializeField] private GameCustomizing gameCustomizing;

        /// <summary>
        /// Never cleared, so StartGame runs at most once for the life of this component.
        /// </summary>
        private bool started;

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            HApi.Gameplay.OnGameContinue += ProcessGameContinued;
        }

        private void OnDisable()
        {
            levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            HApi.Gameplay.OnGameContinue -= ProcessGameContinued;
        }

        private void ProcessLevelStarted()
        {
            if (!started)
            {
                started = true;
                HApi.Gameplay.StartGame();
                OnGameStarted?.Invoke();
            }
        }

        public void EndGame()
        {
            // With AlwaysContinue set, LoseGame is never called and the continue begins without
            // going through HApi.
            if (gameCustomizing.AlwaysContinue)
            {
                ProcessGameContinued();
            }
            else
            {
                HApi.Gameplay.LoseGame();
            }
        }

        private void ProcessGameContinued()
        {
            StartCoroutine(Continue());
        }

        private IEnumerator Continue()
        {
            // Yielding waits for PrepareGame to finish before ContinueGame starts.
            yield return gameMainController.PrepareGame();
            yield return gameMainController.ContinueGame();
        }
    }
}
