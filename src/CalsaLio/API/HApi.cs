/*
 * Static facade that game code calls for gameplay, economy, config, ads and dev hooks. Init must
 * run first. It builds a private holder whose injected fields hold the context's models and
 * signals, and every other member reads through that holder, so calls made before Init hit a null
 * holder. Init also forwards the injected pause and continue signals to plain static events, which
 * game code can subscribe to without injection.
 */
using System.Collections.Generic;
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Audio.API;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Economy;
using CalsaLio.Save;
using CalsaLio.Score;
using CalsaLio.Statistics.API;
using CalsaLio.Utils.Extensions;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.API
{
    public static class HApi
    {
        #region Wiring

        private static Models models;

        public static void Init(IInjectionBinder injectionBinder)
        {
            models = new Models();
            // Fills the holder's [Inject] fields from the given binder. CoreContext calls Init
            // from postBindings, after its own bindings exist.
            injectionBinder.injector.Inject(models, false);

            models.gamePause.AddListener(Gameplay.RaiseGamePause);
            models.gameContinue.AddListener(Gameplay.RaiseGameContinue);
        }

        /// <summary>
        /// Holder for the injected dependencies; its fields are set only by injection.
        /// </summary>
        private class Models
        {
            [Inject] public ICustomSaveModel customSave;
            [Inject] public IScoreModel score;
            [Inject] public IEconomyModel economy;
            [Inject] public IConfigService configService;
            [Inject] public IAudioPlayerModel audioPlayer;
            [Inject] public IGameplayStatistics gameplayStatistics;
            [Inject] public ILifetimeStatistics lifetimeStatistics;
            [Inject] public IFullscreenAdsModel fullscreenAds;
            [Inject] public GameStartSignal gameStart;
            [Inject] public GameLoseSignal gameLose;
            [Inject] public GamePauseSignal gamePause;
            [Inject] public GameContinueSignal gameContinue;
            [Inject] public UpdateBestScoreSignal updateBestScore;
        }

        #endregion


        public static class Gameplay
        {
            public static event UnityAction<bool> OnGamePause;
            public static event UnityAction OnGameContinue;

            internal static void RaiseGamePause(bool isPaused)
            {
                OnGamePause.Dispatch(isPaused);
            }

            internal static void RaiseGameContinue()
            {
                OnGameContinue.Dispatch();
            }

            public static void StartGame()
            {
                // Statistics are started before the start signal is dispatched. CoreContext binds
                // that signal to a command that resets the current score.
                models.gameplayStatistics.StartGame();
                models.gameStart.Dispatch();
            }

            public static void LoseGame()
            {
                // Ends statistics, dispatches the best-score update and then the lose signal, in
                // that order.
                models.gameplayStatistics.EndGame();
                UpdateBestScore();
                models.gameLose.Dispatch();
            }

            public static void SetCurrentScore(int score)
            {
                // Only sets the current score. The best score is read from the same model and is
                // not updated here.
                models.score.CurrentScore = score;
            }

            public static void UpdateBestScore()
            {
                models.updateBestScore.Dispatch();
            }

            public static int GetBestScore()
            {
                return models.score.BestScore;
            }

            /// <summary>
            /// Reads a game-defined save object of type T through the custom save model. T needs a
            /// parameterless constructor.
            /// </summary>
            public static T GetCustomSave<T>() where T : new()
            {
                return models.customSave.GetCustom<T>();
            }

            public static void SetCustomSave<T>(T save)
            {
                models.customSave.SetCustom(save);
            }

            /// <summary>
            /// Returns the source playing the clip so callers can adjust it. See AudioPlayerModel
            /// for how sources are pooled.
            /// </summary>
            public static AudioSource PlaySfx(AudioClip clip)
            {
                return models.audioPlayer.PlaySfx(clip);
            }

            public static AudioSource PlayMusic(AudioClip clip)
            {
                return models.audioPlayer.PlayMusic(clip);
            }
        }


        public static class Utils
        {
            /// <summary>
            /// Returns the config asset of exactly type T, or null when none was loaded.
            /// </summary>
            public static T GetConfig<T>() where T : AbstractConfig
            {
                return models.configService.GetConfig<T>();
            }

            public static int GetGamesPlayedCount()
            {
                return models.lifetimeStatistics.GamesPlayed;
            }

            public static bool IsCustomRewardAdReady()
            {
                return models.fullscreenAds.IsAdReady(AdPlacement.Custom);
            }

            /// <summary>
            /// Uses the Custom placement. The callback receives whether the ad rewarded.
            /// </summary>
            public static void ShowCustomRewardAd(UnityAction<bool> onFinished)
            {
                models.fullscreenAds.TryShowAd(AdPlacement.Custom, onFinished);
            }

            // Stand-in for the analytics SDK: events go to the log.
            public static void SendAnalyticsEvent(string eventName, params AnalyticsParamData[] parameters)
            {
                // Parameters are joined with ", " through their ToString, e.g. "[Analytics] win
                // level=3, time=12".
                Debug.Log("[Analytics] " + eventName + " " + string.Join<AnalyticsParamData>(", ", parameters));
            }
        }


        public static class Economy
        {
            public static void AddSoftCurrency(int amount)
            {
                // Credits the balance and the gameplay statistic by the same amount.
                models.economy.SoftCurrency += amount;
                models.gameplayStatistics.AddedGameplayCurrency += amount;
            }

            public static bool SpendSoftCurrency(int amount)
            {
                // Refuses without changing anything when the balance is short. A balance of 50
                // with an amount of 80 returns false, while an amount of 50 returns true and
                // leaves 0. Spending is not recorded in statistics.
                if (models.economy.SoftCurrency < amount)
                {
                    return false;
                }
                models.economy.SoftCurrency -= amount;
                return true;
            }

            public static string GetActiveCustomizationItemID(string category)
            {
                return models.economy.GetActiveCustomizationItemID(category);
            }
        }


        public static class Development
        {
            public static readonly Dictionary<string, UnityAction> CustomDevActions = new Dictionary<string, UnityAction>();

            public static void AddCustomDevAction(string actionName, UnityAction action)
            {
                // Uses indexer assignment, so a repeated name replaces the earlier action instead
                // of throwing.
                CustomDevActions[actionName] = action;
            }
        }
    }
}
