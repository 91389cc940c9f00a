/*
 * Measures a level in Time.time, which follows the time scale, from OnLevelStarted to
 * OnLevelFinished.
 */
using H.Games.DuneRacer.Levels;
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Player
{
    public class PlayerTimeController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField] private LevelBeginController levelBeginController;
        [SerializeField] private LevelFinishController levelFinishController;

        private float startTime;
        private float finishTime;

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
        }

        private void OnDisable()
        {
            levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            levelFinishController.OnLevelFinished -= ProcessLevelFinished;
        }

        private void ProcessLevelStarted()
        {
            startTime = Time.time;
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            // Set on success and failure alike; both arguments are ignored.
            finishTime = Time.time;
        }

        public float CalculateLevelDuration()
        {
            // Meaningful only after a finish that follows the start; read mid-level, it gives the
            // old finish minus the new start, e.g. 40 - 95 = -55.
            return finishTime - startTime;
        }
    }
}
