/*
 * Plays whole dune races and checks the result screen after a win and after a loss, and the level
 * and skip counters in the custom save. Also checks the continue after death and whether a stored
 * loop is laid again on the next boot.
 */
using CalsaLio.API;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Score;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Saves;
using H.Games.DuneRacer.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class LevelTests
    {
        private static Text Text(string path) => Race.Scene(path).GetComponent<Text>();

        private static bool Shown(string button) => Race.Scene("UI/Result/" + button).gameObject.activeSelf;

        /// <summary>
        /// Crosses the start, sets the speed, drives toward a point 240 units ahead and crosses the
        /// finish; in these tests speed 20 wins and 0 loses.
        /// </summary>
        private static void Finish(float speed)
        {
            Race.Cross("StartActivator");
            Race.Player.velocity = new Vector2(speed, 0f);
            Race.DriveTo(Race.Player.position.x + 240f);
            Race.Cross("FinishActivator");
            PlayerLoop.Step();
        }

        [Fact]
        public void WinningTheRaceShowsTheResultsAndGoesToTheNextLevelLaidAfresh()
        {
            Race.BootWithStoredLoop();
            Finish(20f);

            Assert.Equal("Great!", Text("UI/Result/Title").text);
            Assert.Equal("YOU", Text("UI/Result/Row1/Name").text);
            // The time must match 0:dd:ddd, such as 0:12:345.
            Assert.Matches(@"^0:\d\d:\d\d\d$", Text("UI/Result/Row1/Time").text);
            Assert.True(Shown("Next"));
            Assert.False(Shown("Restart"));

            Fixture.Click(Race.Scene("UI/Result/Next").GetComponent<Button>());
            Assert.Equal(1, Race.Save.Level);
            Assert.Equal(1, Fixture.Get<IScoreModel>().BestScore);
            Assert.True(Race.Scene("Path/StartActivator").position.x > Race.Player.position.x);
            Assert.False(Shown("Next"));

            // Rebooting with prefs kept must lay level 1 afresh: x 44.5, which BootWithStoredLoop
            // puts on the loop's PathBehind layer, is back on the plain Path layer.
            Race.Boot(true);
            Assert.Equal(LayersManager.Path, Race.LayerAt(44.5f));
        }

        [Fact]
        public void LosingTheRaceOffersARestartThatReplaysTheLevelThenASkipThroughARewardedAd()
        {
            Race.BootWithStoredLoop();
            Finish(0f);

            Assert.Equal("So close!", Text("UI/Result/Title").text);
            Assert.True(Shown("Restart"));
            Assert.False(Shown("Skip"));
            // Restart keeps level 0, and the reboot still shows PathBehind at x 44.5; the skip
            // button appears only after the second loss.
            Fixture.Click(Race.Scene("UI/Result/Restart").GetComponent<Button>());
            Assert.Equal(0, Race.Save.Level);
            Race.Boot(true);
            Assert.Equal(LayersManager.PathBehind, Race.LayerAt(44.5f));

            Finish(0f);
            Assert.True(Shown("Skip"));
            Fixture.Click(Race.Scene("UI/Result/Skip").GetComponent<Button>());
            Assert.Equal(1, Race.Save.Level);
            Assert.Equal(0, Race.Save.GamesBeforeSkip);
        }

        [Fact]
        public void AContinueAfterDeathRevivesThePlayerBeforeThePartWhereItDied()
        {
            Race.Boot();
            Race.Cross("StartActivator");
            Race.DriveTo(100f);
            Race.Enter(Race.Player, Race.Scene("Lava"));
            Fixture.Click(Race.Find<ContinueButton>());
            PlayerLoop.Run(1f);

            PathController path = Race.Find<PathController>();
            // After the continue, the first part must be 10 units long and end between x 40 and
            // 100, at or before the death point x 100; the player is revived at its start plus (1,
            // 0.5).
            Assert.Equal(10f, path.FirstPart.End.x - path.FirstPart.Start.x);
            Assert.InRange(path.FirstPart.End.x, 40f, 100f);
            Assert.Equal(path.FirstPart.Start + new Vector3(1f, 0.5f), Race.Player.transform.position);
            Assert.Equal(100f, Race.Find<PlayerHealthController>().Health);
            // The start activator must move out to x -100, and the continue activator must sit 2.5
            // units before the first part's end.
            Assert.Equal(-100f, Race.Scene("Path/StartActivator").position.x);
            Assert.Equal(path.FirstPart.End.x - 2.5f, Race.Scene("Path/ContinueActivator").position.x);

            Race.Cross("ContinueActivator");
            Assert.Equal("GO!", Text("UI/StartLevel").text);
        }

        [Fact]
        public void AfterEnoughLostGamesTheNextStartOffersToSkipTheLevel()
        {
            Race.Boot();
            // With two lost games already counted, one lava death must raise the count to 3, which
            // makes the skip button usable on the next boot until the start is crossed.
            HApi.Gameplay.SetCustomSave(new GameSave { GamesBeforeSkip = 2 });
            Race.Enter(Race.Player, Race.Scene("Lava"));
            Assert.Equal(3, Race.Save.GamesBeforeSkip);

            Race.Boot(true);
            Button skip = Race.Scene("UI/SkipLevel").GetComponent<Button>();
            Assert.True(skip.interactable);
            Fixture.Click(skip);
            Assert.Equal(1, Race.Save.Level);
            Assert.Equal(0, Race.Save.GamesBeforeSkip);
            Race.Cross("StartActivator");
            Assert.False(skip.interactable);
        }
    }
}
