/*
 * Ends a race and moves the game on. When its activator fires, Activate reads the player's
 * position from the bots controller and announces the level with a victory flag. The position
 * stays in finishPosition until StartNewLevel or SkipLevel is called. StartNewLevel advances only
 * if that position was good enough. SkipLevel sends analytics and shows a rewarded ad, then
 * advances if the ad reports success. Both paths reset the currency pool, tell the path controller
 * whether the level was passed, advance LevelController on success and raise OnResultHidden.
 */
using JetBrains.Annotations;
using UnityEngine.Events;
using CalsaLio.API;
using UnityEngine;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Paths.Activables;
using H.Games.DuneRacer.Paths.Activators;
using H.Games.DuneRacer.Paths.Currencies;
using H.Games.DuneRacer.Paths.Parts.Initializers;
using H.Games.DuneRacer.Paths.Segments;

namespace H.Games.DuneRacer.Levels
{
    public class LevelFinishController : MonoBehaviour, IActivable
    {
        public UnityAction<int, bool> OnLevelFinished;
        public UnityAction OnResultHidden;

        [Header("Dependencies")]
        [SerializeField] private LineInitializerWrapper lineInitializerWrapper;
        [SerializeField] private CurrencyPoolWrapper currencyPoolWrapper;
        [SerializeField] private Activator activator;
        [SerializeField] private BotsController botsController;
        [SerializeField] private LevelController levelController;
        [SerializeField] private PathController pathController;
        
        [Header("Settings")]
        [SerializeField] private int minNextLevelPosition = 1;

        /// <summary>
        /// Built once in Awake and attached to both skip analytics events.
        /// </summary>
        private AnalyticsParamData st1Param;

        private int finishPosition;

        #region Properties

        public int FinishPosition => finishPosition;

        #endregion

        private void Awake()
        {
            st1Param = new AnalyticsParamData("st1", "gameplay");
        }

        private void Start()
        {
            activator.Target = this;
        }

        private void OnEnable()
        {
            lineInitializerWrapper.Item.OnInitialized += ProcessLineInitialized;
        }

        private void OnDisable()
        {
            if (lineInitializerWrapper != null)
            {
                lineInitializerWrapper.Item.OnInitialized -= ProcessLineInitialized;
            }
        }

        private void ProcessLineInitialized(Segment line)
        {
            var width = line.End.x - line.Start.x;
            activator.transform.position = line.End + Vector3.left * 0.25f * width + Vector3.forward;
        }

        public void Init()
        {
        }

        #region IActivatable

        public void Activate()
        {
            finishPosition = botsController.GetCurrentPosition();
            // Example: finishing third with the default threshold of 1 reports victory as false.
            OnLevelFinished?.Invoke(levelController.Level, finishPosition <= minNextLevelPosition);
        }

        [UsedImplicitly]
        public void StartNewLevel()
        {
            // Recomputed from the stored position, so it matches the flag Activate sent.
            var success = finishPosition <= minNextLevelPosition;
            currencyPoolWrapper.Item.Reset();
            // The path controller is told before the level number increases, so at that point
            // LevelController still holds the finished level.
            pathController.StartNextLevel(success);
            if (success)
            {
                levelController.NextLevel();
            }

            OnResultHidden?.Invoke();
        }

        [UsedImplicitly]
        public void SkipLevel()
        {
            // Sends the level before any advance; the finished event below sends the same value.
            var lvlParam = new AnalyticsParamData("value", levelController.Level);
            HApi.Utils.SendAnalyticsEvent("click_skip_button", st1Param, lvlParam);
            HApi.Utils.ShowCustomRewardAd(ProcessAdFinished);
        }

        /// <summary>
        /// Here success comes from the ad result, not from the finish position, so a completed ad
        /// advances the level even after a losing race.
        /// </summary>
        private void ProcessAdFinished(bool success)
        {
            var lvlParam = new AnalyticsParamData("value", levelController.Level);
            HApi.Utils.SendAnalyticsEvent("finished_skip_button", st1Param, lvlParam);
            
            currencyPoolWrapper.Item.Reset();
            pathController.StartNextLevel(success);
            if (success)
            {
                levelController.NextLevel();
            }

            OnResultHidden?.Invoke();
        }

        #endregion
    }
}
