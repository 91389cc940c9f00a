/*
 * Turns gameplay events into sound effects through the shared SoundPlayer. OnEnable attaches
 * handlers to landing, currency, race-position, level begin/continue/finish and countdown events,
 * and OnDisable detaches them. Each handler maps its event to one SoundTypeEnum, sometimes after a
 * threshold or comparison. A coroutine started in Start ticks every trolleyEngineFrequency
 * seconds. When CanPlay allows it and the body is moving, each tick plays the engine sound again
 * with a pitch scaled from the player's speed. The only state kept between calls is the last race
 * position and the cached wait object.
 */
using System.Collections;
using CalsaLio.API;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths.Currencies;
using H.Games.DuneRacer.Paths.Parts.Initializers;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Saves;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;
using static H.Games.DuneRacer.Gameplay.Sound.SoundData;
using H.Games.DuneRacer.Inputs;
using H.Games.DuneRacer.Output;
using JetBrains.Annotations;

namespace H.Games.DuneRacer.Gameplay.Sound
{
    public class SoundController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField] private EngineTypeEnum engineType;
        /// <summary>
        /// Speeds at or below this, measured as playerBody velocity magnitude, give no engine sound
        /// even when CanPlay allows it.
        /// </summary>
        [SerializeField] private float minTrolleyEngineVelocity = 0.1f;
        /// <summary>
        /// Crash values must strictly exceed this to play the crash sound; with the default 0, any
        /// positive crash value plays it and a value exactly equal to the threshold stays silent.
        /// </summary>
        [SerializeField] private float minCrashSoundValue;
        /// <summary>
        /// Seconds between engine ticks; it is read once in Awake, so changing it at runtime does
        /// not affect the running loop.
        /// </summary>
        [SerializeField] private float trolleyEngineFrequency;
        [SerializeField] private FloatRange trolleyEnginePitchRange;
        /// <summary>
        /// Speeds are clamped into this range before being normalized, so every speed above its top
        /// gets the same pitch.
        /// </summary>
        [SerializeField] private FloatRange speedRange;

        [Header("Dependencies")]
        [SerializeField] private SoundPlayer soundPlayer;
        [SerializeField] private GroundController groundController;
        [SerializeField] private PlayerLandingController playerLandingController;
        [SerializeField] private PlayerMovementController playerMovementController;
        [SerializeField] private CurrencyPoolWrapper currencyPoolWrapper;
        [SerializeField] private Rigidbody2D playerBody;
        [SerializeField] private CurrentPositionController currentPositionController;
        [SerializeField] private LevelBeginController levelBeginController;
        [SerializeField] private LevelContinueController levelContinueController;
        [SerializeField] private LevelFinishController levelFinishController;
        [SerializeField] private CountDownDisplay countDownDisplay;

        /// <summary>
        /// Last reported race position; -1 means none seen yet, so the first update only records
        /// the value and plays nothing.
        /// </summary>
        private int prevPosition = -1;
        /// <summary>
        /// One WaitForSeconds instance is reused by every tick instead of allocating a new one per
        /// iteration.
        /// </summary>
        private WaitForSeconds trolleyEngineEnumerator;

        #region Unity lifecycle

        private void Awake()
        {
            trolleyEngineEnumerator = new WaitForSeconds(trolleyEngineFrequency);
        }

        private void Start()
        {
            // Started once here rather than in OnEnable; Unity stops coroutines when the
            // GameObject is deactivated and Start does not run again, so reactivating the object
            // does not restart the loop.
            StartCoroutine(UpdateTrolleyEngine());
        }

        private void OnEnable()
        {
            // Every subscription here is mirrored in OnDisable; a new event added here needs a
            // matching removal there, or the handler stays attached after the component is
            // disabled.
            playerLandingController.OnSimpleLanded += ProcessSimpleLanded;
            playerLandingController.OnPerfectLanded += ProcessPerfectLanded;
            playerLandingController.OnCrashed += ProcessCrashLanded;
            playerMovementController.OnGroundForceApplied += ProcessPlayerGroundForceApplied;
            currencyPoolWrapper.Item.OnSoftCurrencyCollected += ProcessSoftCurrencyCollected;
            currentPositionController.OnPositionUpdated += ProcessPositionUpdated;
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            countDownDisplay.OnCountedDown += ProcessCountedDown;
        }

        private void OnDisable()
        {
            // Each dependency is null-checked because during teardown the referenced objects may
            // already be destroyed, and Unity's overloaded null comparison reports destroyed
            // objects as null.
            if (playerLandingController != null)
            {
                playerLandingController.OnSimpleLanded -= ProcessSimpleLanded;
                playerLandingController.OnPerfectLanded -= ProcessPerfectLanded;
                playerLandingController.OnCrashed -= ProcessCrashLanded;
            }

            if (playerMovementController != null)
            {
                playerMovementController.OnGroundForceApplied -= ProcessPlayerGroundForceApplied;
            }

            if (currencyPoolWrapper != null)
            {
                currencyPoolWrapper.Item.OnSoftCurrencyCollected -= ProcessSoftCurrencyCollected;
            }

            if (currentPositionController != null)
            {
                currentPositionController.OnPositionUpdated -= ProcessPositionUpdated;
            }

            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }

            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            }

            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            }

            if (countDownDisplay != null)
            {
                countDownDisplay.OnCountedDown -= ProcessCountedDown;
            }
        }

        #endregion

        #region Landing

        private void ProcessSimpleLanded()
        {
            soundPlayer.PlaySound(SoundTypeEnum.SimpleLanding);
        }

        private void ProcessPerfectLanded()
        {
            soundPlayer.PlaySound(SoundTypeEnum.PerfectLanding);
        }

        private void ProcessCrashLanded(float crashValue)
        {
            if (crashValue > minCrashSoundValue)
            {
                soundPlayer.PlaySound(SoundTypeEnum.CrashLanding);
            }
        }

        private void ProcessPlayerGroundForceApplied()
        {
        }

        #endregion

        #region Trolley engine

        /// <summary>
        /// Never exits on its own; each pass checks CanPlay and the speed threshold, plays at most
        /// one pitched engine sample, then waits the cached interval.
        /// </summary>
        private IEnumerator UpdateTrolleyEngine()
        {
            while (true)
            {
                if (CanPlay())
                {
                    if (playerBody.velocity.magnitude > minTrolleyEngineVelocity)
                    {
                        var speed = speedRange.Clamp(playerBody.velocity.magnitude);
                        // Example: if speedRange has Min 5 and Width 10, a speed of 10 gives
                        // percent 0.5, which Lerp then maps into trolleyEnginePitchRange;
                        // speedRange needs a nonzero Width.
                        var percent = (speed - speedRange.Min) / speedRange.Width;
                        var pitch = trolleyEnginePitchRange.Lerp(percent);
                        // The computed pitch overrides the entry's own pitch list, so only the
                        // entry's clip cursor advances here.
                        soundPlayer.PlayPitchedSound(SoundTypeEnum.TrolleyEngine, pitch);
                    }
                }

                yield return trolleyEngineEnumerator;
            }
        }

        /// <summary>
        /// Chooses from engineType whether the engine may sound this tick: Always ignores the
        /// ground, OnGround needs the ground controller to report being near ground,
        /// WhenAccelerating also needs a touch held, and None or any other value falls through to
        /// false.
        /// </summary>
        private bool CanPlay()
        {
            switch (engineType)
            {
                case EngineTypeEnum.OnGround:
                    return groundController.IsNearGround;
                case EngineTypeEnum.WhenAccelerating:
                    return groundController.IsNearGround && InputController.IsInputOn();
                case EngineTypeEnum.Always:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Currencies

        private void ProcessSoftCurrencyCollected(SoftCurrencyController item)
        {
            soundPlayer.PlaySound(SoundTypeEnum.CurrencyCollected);
        }

        #endregion

        #region Position

        private void ProcessPositionUpdated(int position, int total)
        {
            // Lower position numbers are better: going from 2 to 3 plays PositionLost, going from
            // 3 to 2 plays PositionGained, and an unchanged position plays nothing.
            if (prevPosition >= 0 && position > prevPosition)
            {
                soundPlayer.PlaySound(SoundTypeEnum.PositionLost);
            }
            else if (position < prevPosition)
            {
                soundPlayer.PlaySound(SoundTypeEnum.PositionGained);
            }

            prevPosition = position;
        }

        #endregion

        #region Level begin

        /// <summary>
        /// Level start and level continue both end the countdown with the same Go sound.
        /// </summary>
        private void ProcessLevelStarted()
        {
            soundPlayer.PlaySound(SoundTypeEnum.CountDownGo);
        }

        #endregion

        #region Level continue

        private void ProcessLevelContinued()
        {
            soundPlayer.PlaySound(SoundTypeEnum.CountDownGo);
        }

        #endregion

        #region Level finish

        /// <summary>
        /// victory comes from LevelFinishController comparing the finish position with its
        /// minNextLevelPosition threshold.
        /// </summary>
        private void ProcessLevelFinished(int level, bool victory)
        {
            if (victory)
            {
                soundPlayer.PlaySound(SoundTypeEnum.FinishVictory);
            }
            else
            {
                soundPlayer.PlaySound(SoundTypeEnum.FinishFailure);
            }
        }

        #endregion

        #region Count down display

        private void ProcessCountedDown(int count)
        {
            // Only counts 1 to 3 have sounds; any other count, including 0, is ignored.
            switch (count)
            {
                case 1:
                    soundPlayer.PlaySound(SoundTypeEnum.CountDownOne);
                    break;
                case 2:
                    soundPlayer.PlaySound(SoundTypeEnum.CountDownTwo);
                    break;
                case 3:
                    soundPlayer.PlaySound(SoundTypeEnum.CountDownThree);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Stored by number in the serialized field; None (-1) matches no case in CanPlay, so it
        /// keeps the engine silent.
        /// </summary>
        private enum EngineTypeEnum
        {
            [UsedImplicitly]
            None = -1,
            Always,
            OnGround,
            WhenAccelerating,
        }
    }
}
