/*
 * Drives the gameplay flow through the public API and the bottom menu. Shown returns the name of
 * the single active child of BottomMenuView, so each recorded state is exactly one menu panel. The
 * tests cover pause, lose, the one continue allowed per game, game over, replay, restart, and
 * custom saves kept apart per game type. ProgressSave is the serializable type stored through
 * SetCustomSave and read back through GetCustomSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaLio.API;
using CalsaLio.GameplayUI;
using CalsaLio.GameplayUI.BottomMenu;
using CalsaLio.GameplayUI.Continue;
using Game.Code.Core;
using GameGroups;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class GameplayTests
    {
        [Fact]
        public void BottomMenu_FollowsTheGameThroughPauseLoseContinueAndGameOver_OffersOneContinueAGame_AndTellsTheGame()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            List<string> told = new List<string>();
            UnityAction<bool> onPause = paused => told.Add("pause " + paused);
            UnityAction onContinue = () => told.Add("continue");
            HApi.Gameplay.OnGamePause += onPause;
            HApi.Gameplay.OnGameContinue += onContinue;
            // Before any play the menu shows "Main".
            List<string> shown = new List<string> { Shown() };
            Highway.Play.Tap();
            shown.Add(Shown());
            Fixture.Click(FindObjectOfType<PauseButton>());
            shown.Add(Shown());
            Fixture.Click(FindObjectOfType<ResumeButton>());
            // Stopping gameplay after resuming counts as a loss, and the first loss of a game
            // offers Continue.
            GameplayCore.Instance.StopGameplay();
            shown.Add(Shown());
            // Taking the continue resumes play. The next stop in that same game goes to GameOver,
            // because the continue is used up.
            Fixture.Click(FindObjectOfType<ContinueButton>());
            Highway.Play.Tap();
            shown.Add(Shown());
            GameplayCore.Instance.StopGameplay();
            shown.Add(Shown());
            // The handlers are removed before the replay, so told holds only the first game's
            // pause True, pause False and continue.
            HApi.Gameplay.OnGamePause -= onPause;
            HApi.Gameplay.OnGameContinue -= onContinue;
            // Replay starts a new game in which the allowance is back, so the next loss shows
            // Continue again.
            Fixture.Click(FindObjectOfType<ReplayButton>());
            PlayerLoop.Run(0.1f);
            Highway.Play.Tap();
            GameplayCore.Instance.StopGameplay();
            shown.Add(Shown());

            Assert.Equal(new[] { "Main", "Gameplay", "Pause", "Continue", "Gameplay", "GameOver", "Continue" }, shown);
            Assert.Equal(new[] { "pause True", "pause False", "continue" }, told);
        }

        [Fact]
        public void ReplayAndRestart_ReloadTheGameplayScene_AndShowTheMainMenu()
        {
            Fixture.Boot(GameGroupGameType.Train);
            int loads = 0;
            // Only loads of Gameplay_Train are counted. Subscribing after boot keeps the boot's
            // own load out, so the count starts at 0.
            UnityAction<Scene, LoadSceneMode> count = (scene, mode) => loads += scene.name == "Gameplay_Train" ? 1 : 0;
            SceneManager.sceneLoaded += count;
            HApi.Gameplay.StartGame();
            HApi.Gameplay.LoseGame();
            // Skipping the continue leads to the game-over state, where the Replay button lives.
            Fixture.Click(FindObjectOfType<SkipContinueButton>());
            Fixture.Click(FindObjectOfType<ReplayButton>());
            // 0.1 s lets the scene reload finish before counting.
            PlayerLoop.Run(0.1f);
            Assert.Equal((1, "Main"), (loads, Shown()));

            HApi.Gameplay.StartGame();
            Fixture.Click(FindObjectOfType<PauseButton>());
            // Restart from the pause panel reloads the scene as well, which brings the count to 2
            // and returns the menu to Main.
            Fixture.Click(FindObjectOfType<RestartButton>());
            PlayerLoop.Run(0.1f);
            Assert.Equal((2, "Main"), (loads, Shown()));
            Assert.True(SceneManager.GetSceneByName("Gameplay_Train").isLoaded);
            SceneManager.sceneLoaded -= count;
        }

        [Fact]
        public void CustomSave_IsKeptPerGameAndType()
        {
            Fixture.Boot(GameGroupGameType.Train);
            // An unsaved type comes back with level 0.
            Assert.Equal(0, HApi.Gameplay.GetCustomSave<ProgressSave>().level);
            HApi.Gameplay.SetCustomSave(new ProgressSave { level = 4, seen = new List<string> { "tunnel" } });

            Fixture.Boot(GameGroupGameType.Highway, true);
            // Highway keeps a separate custom save, so it does not see Train's level 4.
            Assert.Equal(0, HApi.Gameplay.GetCustomSave<ProgressSave>().level);
            Fixture.Boot(GameGroupGameType.Train, true);
            ProgressSave save = HApi.Gameplay.GetCustomSave<ProgressSave>();
            // The nested list survives the round trip along with the level.
            Assert.Equal((4, "tunnel"), (save.level, save.seen.Single()));
        }

        private static string Shown()
        {
            // Single throws unless exactly one child is active.
            return FindObjectOfType<BottomMenuView>().transform.Cast<Transform>().Single(q => q.gameObject.activeSelf).name;
        }

        /// <summary>
        /// Marked Serializable so the custom-save round trip can store its fields, including the
        /// list.
        /// </summary>
        [Serializable]
        public class ProgressSave
        {
            public int level;
            public List<string> seen = new List<string>();
        }
    }
}
