/*
 * Covers the gameplay lifecycle of the highway mode. Tapping starts play once, pause signals
 * toggle gameplay and time scale, a crash saves the best score and freezes time after a delay, and
 * a continue can raise one new-highscore event with its popup. Further tests check that touch
 * events are relayed only while not crashed or paused, and that speed follows the configured
 * curve. They also check score and road events, the average-score save across a continue, and
 * camera sizes on a tall screen.
 */
using CalsaLio.API;
using CalsaLio.Core.Signals;
using Cinemachine;
using Game.Code.Average;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Utilities;
using Game.Prefabs.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests.Highway
{
    public class GameplayTests
    {
        /// <summary>
        /// Returns the popup's text, or null when its text object is inactive. Passing true to
        /// GetComponentInChildren lets the text be found even while hidden.
        /// </summary>
        private static string Popup()
        {
            TextMeshProUGUI text = Object.FindObjectOfType<PopupText>().GetComponentInChildren<TextMeshProUGUI>(true);
            return text.gameObject.activeSelf ? text.text : null;
        }

        [Fact]
        public void Gameplay_StartsOnTap_StopsOnCrash_PausesAndHailsOneNewHighScoreAfterContinue()
        {
            PlayerController player = Play.Boot();
            GameplayCore core = GameplayCore.Instance;
            int starts = 0, highscores = 0;
            core.OnGameplayStart += () => starts++;
            core.OnNewHighscore += () => highscores++;

            Assert.False(core.IsInGameplay);
            Play.Tap();
            Play.Tap();
            PlayerLoop.Run(3f);
            // Two taps still produce a single start event.
            Assert.Equal(1, starts);
            Assert.True(core.CurrentScore > 0);

            // Pausing leaves gameplay and sets timeScale to 0. Unpausing restores both.
            Fixture.Get<GamePauseSignal>().Dispatch(true);
            Assert.False(core.IsInGameplay);
            Assert.Equal(0f, Time.timeScale);
            Fixture.Get<GamePauseSignal>().Dispatch(false);
            Assert.True(core.IsInGameplay);
            Assert.Equal(1f, Time.timeScale);

            // A collision with an enemy-layer body crashes the truck. This stops gameplay, stores
            // the current score as best, and swaps the truck's material to Burned.
            Play.Hit(player.Car, Play.Body(LayerConverter.GetLayerId(LayerType.Enemy)));
            int best = HApi.Gameplay.GetBestScore();
            Assert.False(core.IsInGameplay);
            Assert.Equal(core.CurrentScore, best);
            Assert.Equal("Burned", player.Car.GetComponent<MeshRenderer>().sharedMaterial.name);
            // Time keeps running for the first 1.9 s after the crash and is frozen by 2.1 s, so
            // the freeze lands in that window.
            PlayerLoop.Run(1.9f);
            Assert.Equal(1f, Time.timeScale);
            PlayerLoop.Run(0.2f);
            Assert.Equal(0f, Time.timeScale);
            // The first game's best score raises no highscore event.
            Assert.Equal(0, highscores);

            Fixture.Get<GameContinueSignal>().Dispatch();
            Play.Tap();
            PlayerLoop.Run(1f);
            // After a continue, the score passes the stored best, which raises exactly one event
            // and shows the popup.
            Assert.True(core.CurrentScore > best);
            Assert.Equal(1, highscores);
            Assert.Equal("NEW HIGHSCORE", Popup());
        }

        [Fact]
        public void Touch_IsRelayedUntilBlockedByCrashOrPause()
        {
            Play.Boot();
            TouchController touch = TouchController.Instance;
            int events = 0;
            touch.OnTouchDown += () => events++;
            touch.OnTouchUp += () => events++;
            touch.OnTap += () => events++;
            touch.OnTouchDrag += () => events++;
            touch.OnTouchDrop += () => events++;
            // One pass fires each of the five relayed handlers once, so a relayed pass adds 5 to
            // the count.
            void TouchAll()
            {
                PointerEventData data = new PointerEventData(null);
                touch.OnPointerDown(data);
                touch.OnPointerUp(data);
                touch.OnPointerClick(data);
                touch.OnDrag(data);
                touch.OnDrop(data);
            }

            TouchAll();
            Assert.Equal(5, events);
            Fixture.Get<GamePauseSignal>().Dispatch(true);
            // The paused pass adds nothing: 5 + 0 + 5 = 10.
            TouchAll();
            Fixture.Get<GamePauseSignal>().Dispatch(false);
            TouchAll();
            Assert.Equal(10, events);

            // A stop blocks touches until a continue reopens them: 10, then 15.
            GameplayCore.Instance.StopGameplay();
            TouchAll();
            Assert.Equal(10, events);
            Fixture.Get<GameContinueSignal>().Dispatch();
            TouchAll();
            Assert.Equal(15, events);
        }

        [Fact]
        public void Truck_AcceleratesAlongTheCurve_ScoresDistance_AsksRoadEverySegment_AndSlowsDownOnContinue()
        {
            PlayerController player = Play.Boot();
            GameplayCore core = GameplayCore.Instance;
            var config = core.GameConfig;
            int roads = 0;
            core.OnRoadCreate += () => roads++;

            PlayerLoop.Run(1f);
            // Before the tap the truck moves at TutorialSpeed and scores nothing.
            Assert.Equal(config.TutorialSpeed, player.Speed);
            Assert.Equal(0, core.CurrentScore);

            float start = player.transform.position.z;
            Play.Tap();
            PlayerLoop.Run(0.55f);
            // Within 0.55 s of the tap the speed reaches StartSpeed, compared to one decimal
            // place.
            Assert.Equal(config.StartSpeed, player.Speed, 1);
            PlayerLoop.Run(20f);

            float distance = player.transform.position.z - start;
            // Speed is interpolated from StartSpeed to MaxSpeed by the curve value at distance /
            // MaxSpeedAtPoint. For example, start 10, max 30 and a curve value of 0.5 give 20.
            float expected = Mathf.Lerp(config.StartSpeed, config.MaxSpeed, config.SpeedCurve.Evaluate(distance / config.MaxSpeedAtPoint));
            Assert.Equal(expected, player.Speed, 1);
            // Score tracks distance × ScoreMultiplier within ±1. For example, 150.4 × 2 = 300.8
            // truncates to 300, so 299–301 is accepted.
            Assert.InRange(core.CurrentScore, (int)(distance * config.ScoreMultiplier) - 1, (int)(distance * config.ScoreMultiplier) + 1);
            // One road event per whole segment the truck's z has reached. For example, z 250 with
            // a segment length of 100 gives 2.
            Assert.Equal((int)(player.transform.position.z / config.RoadSegmentLength), roads);

            core.StopGameplay();
            Fixture.Get<GameContinueSignal>().Dispatch();
            Play.Tap();
            PlayerLoop.Run(0.6f);
            // After a continue, the curve is sampled at distance × SlowDownFactor. A factor of 0.5
            // sets the speed back to halfway along the earlier progress.
            expected = Mathf.Lerp(config.StartSpeed, config.MaxSpeed, config.SpeedCurve.Evaluate(distance * config.SlowDownFactor / config.MaxSpeedAtPoint));
            Assert.Equal(expected, player.Speed, 1);
        }

        [Fact]
        public void AverageScore_IsSavedOnEachDeath_AndAContinuedGameCountsOnce()
        {
            PlayerController player = Play.Boot();
            GameplayCore core = GameplayCore.Instance;

            Play.Tap();
            PlayerLoop.Run(2f);
            core.StopGameplay();
            AverageScoreData saved = HApi.Gameplay.GetCustomSave<AverageScoreData>();
            // The first death stores the current score as the total and counts one game.
            Assert.Equal(core.CurrentScore, saved.TotalScore);
            Assert.Equal(1, saved.GamesCount);

            Fixture.Get<GameContinueSignal>().Dispatch();
            Play.Tap();
            PlayerLoop.Run(2f);
            core.StopGameplay();
            saved = HApi.Gameplay.GetCustomSave<AverageScoreData>();
            // After a continue, the total is replaced by the new current score while the game
            // count stays at 1.
            Assert.Equal(core.CurrentScore, saved.TotalScore);
            Assert.Equal(1, saved.GamesCount);
        }

        [Fact]
        public void Cameras_WidenOnScreensNarrowerThan9By16()
        {
            // The taller screen is set before Boot and restored in finally, so later tests see
            // 1920 even if Boot throws. The checks after the restore show the sizes are fixed
            // during Boot.
            Screen.height = 2400;
            try
            {
                Play.Boot();
            }
            finally
            {
                Screen.height = 1920;
            }
            // The virtual camera, the particle camera and the main camera all end with an
            // orthographic size of 8, to three decimal places.
            Assert.Equal(8f, Object.FindObjectOfType<CinemachineVirtualCamera>().m_Lens.OrthographicSize, 3);
            Assert.Equal(8f, Object.FindObjectOfType<ParticleCameraFitter>().GetComponent<Camera>().orthographicSize, 3);
            Assert.Equal(8f, Camera.main.orthographicSize, 3);
        }
    }
}
