/*
 * Sets Unity's global Time.timeScale from a level-dependent range read from the game's custom
 * config. The range is loaded in Awake and applied in Start. It is applied again whenever the
 * level controller reports a new level and when the game resets for a continue, so the scale
 * follows the current level.
 */
using UnityEngine;

using H.Games.DuneRacer.Configs;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Maths;

namespace H.Games.DuneRacer.Core
{
    public class TimeScaleController : MonoBehaviour, IContinueAware
    {
        [Header("Dependencies")]
        [SerializeField] LevelController levelController = null;

        ExtendedFloatRange timeScale = null;

        /// <summary>
        /// Evaluates the configured range at the current level, so it needs Awake to have found the
        /// config first.
        /// </summary>
        public float CurrentTimeScale => timeScale.GetValue(levelController.Level);

        void Awake()
        {
            GameCustomConfig config = CalsaLio.API.HApi.Utils.GetConfig<GameCustomConfig>();

            if (config != null)
            {
                timeScale = config.TimeScale;
            }
            else
            {
                Debug.LogError("Custom config not found.");
            }
        }

        void Start()
        {
            Time.timeScale = CurrentTimeScale;
        }

        void OnEnable()
        {
            levelController.OnLevelUpdated += ProcessLevelUpdated;
        }

        void OnDisable()
        {
            if (levelController != null)
            {
                levelController.OnLevelUpdated -= ProcessLevelUpdated;
            }
        }

        void ProcessLevelUpdated(int level)
        {
            UpdateTimeScale();
        }

        void UpdateTimeScale()
        {
            Time.timeScale = CurrentTimeScale;
        }

        public void ResetForContinue()
        {
            UpdateTimeScale();
        }
    }
}
