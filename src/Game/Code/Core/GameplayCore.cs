/*
 * Central gameplay singleton: it exposes the configured preset, environment, particle and powerup
 * assets through static accessors, tracks the score and whether a run is in progress, and raises
 * lifecycle events (start, pause, unpause, stop, continue, powerup on/off) that cars and other
 * components subscribe to. Awake hooks HApi's pause and continue callbacks, which freeze or
 * restore Time.timeScale and block or unblock TouchController input. StopGameplay reports the
 * loss, raises stop, switches off every configured powerup, then freezes time two seconds later
 * unless a continue cancels that coroutine first.
 */
using Game.Code.Configs;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Sound;
using Game.Code.Utilities;
using Game.Prefabs.Popup;
using CalsaLio.API;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Core
{
    public class GameplayCore : ProtectTheCarSingleton<GameplayCore>
    {
        [SerializeField]
        private PresetAsset presetAsset = null;
        [SerializeField]
        private EnvironmentAsset environmentAsset = null;
        [SerializeField]
        private ParticleAsset particleAsset = null;
        [SerializeField]
        private PowerupAsset powerupAsset = null;

        /// <summary>
        /// Latches true the first time SetScore beats the stored best, so later higher scores don't
        /// replay the sound, popup and OnNewHighscore.
        /// </summary>
        private bool isNewHighScore;
        public int CurrentScore { get; private set; }
        public bool IsInGameplay { get; private set; }
        public bool IsQuitting { get; private set; }

        /// <summary>
        /// These events start as empty delegates so they can be invoked without a null check;
        /// OnNewHighscore has no default and is null-checked before use.
        /// </summary>
        public UnityAction OnGameplayStart = delegate { };
        public UnityAction OnGameplayPause = delegate { };
        public UnityAction OnGameplayUnpause = delegate { };
        public UnityAction OnGameplayStop = delegate { };
        public UnityAction OnGameplayContinue = delegate { };
        public UnityAction OnNewHighscore;

        public UnityAction OnRoadCreate = delegate { };


        public UnityAction<PowerupType> OnPowerupActivated = delegate { };
        public UnityAction<PowerupType> OnPowerupDeactivated = delegate { };

        /// <summary>
        /// Kept so OnContinue can stop StopWithDelay before it sets Time.timeScale to 0.
        /// </summary>
        private Coroutine killCorotine;

        /// <summary>
        /// The static accessors read through Instance, so they need the singleton to exist when
        /// called.
        /// </summary>
        public static PresetAsset Presets => Instance.presetAsset;
        public static EnvironmentAsset Environment => Instance.environmentAsset;
        public static ParticleAsset Particles => Instance.particleAsset;
        /// <summary>
        /// Fetched from HApi on every access rather than cached.
        /// </summary>
        public CustomConfig GameConfig => HApi.Utils.GetConfig<CustomConfig>();
        public static PowerupAsset Powerups => Instance.powerupAsset;

        private void Awake()
        {
            HApi.Gameplay.OnGamePause += OnPauseGame;
            HApi.Gameplay.OnGameContinue += OnContinue;
            // Time.timeScale is global, so a freeze left by an earlier stop or pause would
            // otherwise carry over.
            Time.timeScale = 1f;
        }

        private void OnDestroy()
        {
            // IsQuitting is set in OnApplicationQuit, which Unity calls before objects are
            // destroyed on exit; unsubscribing is skipped then.
            if (IsQuitting == false)
            {
                HApi.Gameplay.OnGamePause -= OnPauseGame;
                HApi.Gameplay.OnGameContinue -= OnContinue;
            }
        }

        private void OnPauseGame(bool isPaused)
        {
            if (isPaused)
            {
                IsInGameplay = false;

                Time.timeScale = 0f;
                TouchController.Instance.BlockInput();
                OnGameplayPause();
            }
            else
            {
                IsInGameplay = true;
                Time.timeScale = 1f;
                TouchController.Instance.UnblockInput();
                OnGameplayUnpause();
            }
        }

        private void OnApplicationQuit()
        {
            IsQuitting = true;
        }

        public void StopGameplay()
        {
            killCorotine = StartCoroutine(StopWithDelay());
        }

        private IEnumerator StopWithDelay()
        {
            HApi.Gameplay.LoseGame();
            IsInGameplay = false;
            OnGameplayStop();
            TouchController.Instance.BlockInput();

            // Raises a deactivation for each powerup type in the config, so listeners switch off
            // any effect that is still running.
            for (int i = 0; i < GameConfig.PowerupList.Count; i++)
            {
                OnPowerupDeactivated(GameConfig.PowerupList[i].Type);
            }

            // WaitForSeconds uses scaled time; timeScale is still 1 here, so crash effects play
            // for two real seconds before the freeze.
            yield return new WaitForSeconds(2f);
            Time.timeScale = 0f;
        }

        /// <summary>
        /// Cancels the pending freeze if the two seconds haven't passed, reopens input, raises
        /// OnGameplayContinue (on which enemies despawn) and hands over to PlayerController.
        /// </summary>
        private void OnContinue()
        {
            if (killCorotine != null)
            {
                StopCoroutine(killCorotine);
            }
            TouchController.Instance.UnblockInput();
            if (OnGameplayContinue != null)
            {
                OnGameplayContinue();
            }
            PlayerController.Instance.OnContinue();
        }

        public void SetScore(float score)
        {
            // A best score of 0 counts as none, so the highscore cue never fires on a first run.
            // Example: best 100, score 120.7 on first crossing plays the cue, and CurrentScore
            // becomes 120 because the cast truncates.
            if (HApi.Gameplay.GetBestScore() != 0 && score > HApi.Gameplay.GetBestScore() && isNewHighScore == false)
            {
                isNewHighScore = true;
                SoundController.Instance.PlaySound(SoundType.HighScore);

                PopupText.Instance.ShowText("NEW HIGHSCORE");

                if (OnNewHighscore != null)
                {
                    OnNewHighscore();
                }
            }
            CurrentScore = (int)score;
            HApi.Gameplay.SetCurrentScore(CurrentScore);
        }

        public void StartGameplay()
        {
            // Calls made while a run is already in progress are ignored, so StartGame and
            // OnGameplayStart fire once per start.
            if (IsInGameplay == false)
            {
                HApi.Gameplay.StartGame();
                Time.timeScale = 1f;
                IsInGameplay = true;

                PopupText.Instance.ShowText("PROTECT THE TRUCK", Vector3.up * 200f);

                if (GameplayCore.Instance.OnGameplayStart != null)
                {
                    GameplayCore.Instance.OnGameplayStart();
                }
            }
        }
    }
}
