/*
 * Checks ChooChoo level progression and weather through LevelController. Next draws the next block
 * preset and reduces it to its environment name, temperature and second-spawn-row flag for tuple
 * asserts. The tests cover resuming past passed levels after a lost run, tunnels forcing their
 * environment before the weather changes, the level order with the intro, and the weather saved
 * under the "weather" key.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Utils.PlayerPrefs;
using ChooChoo;
using GameGroups;
using UnityEngine;
using Xunit;

namespace Game.Tests.ChooChoo
{
    public class LevelTests
    {
        private static (string, GroundTemperature, bool) Next(LevelController levels)
        {
            BlockPreset block = levels.NextBlockPreset();
            return (block.EnvironmentBlock.name, block.Temperature, block.SecondSpawnRow);
        }

        [Fact]
        public void PassedLevelsAreSkippedAndTunnelsForceTheirEnvironmentThenTheWeatherChanges()
        {
            Fixture.Boot(GameGroupGameType.Train);
            GameController.Instance.StartGame();
            Score.Instance.CurrentScore = 50;
            HApi.Gameplay.LoseGame();
            // After a run lost at 50, the reboot skips the passed levels: it starts in Mountains
            // with the score set to 40, and the first block is a summer Meadow.
            Fixture.Boot(GameGroupGameType.Train, true);
            LevelController levels = Object.FindObjectOfType<LevelController>();

            Assert.Equal("Mountains", levels.currentLevel.name);
            Assert.Equal(40, Score.Instance.CurrentScore);
            Assert.Equal(("Meadow", GroundTemperature.Summer, false), Next(levels));

            GameController.Instance.StartGame();

            // The two tunnel blocks keep Summer. The Meadow after them uses the second spawn row
            // and a new temperature, which is also saved.
            Assert.Equal(("Tunnel", GroundTemperature.Summer, false), Next(levels));
            Assert.Equal(("Tunnel", GroundTemperature.Summer, false), Next(levels));
            (string block, GroundTemperature temperature, bool secondRow) = Next(levels);
            Assert.Equal(("Meadow", true), (block, secondRow));
            Assert.NotEqual(GroundTemperature.Summer, temperature);
            Assert.Equal((int)temperature, HPlayerPrefs.GetInt("weather", 0));
        }

        [Fact]
        public void WithTheTutorialTheIntroPlaysThenEachLevelEndsIntoTheNextAndTheLastRepeats()
        {
            Fixture.Boot(GameGroupGameType.Train);
            LevelController levels = Object.FindObjectOfType<LevelController>();
            GameController.Instance.StartGame();
            List<string> played = new List<string>();

            // 3 + 6 + 8 + 1 = 18 blocks: Intro covers blocks 0–2, Countryside 3–8, and Mountains
            // starts at block 9. Blocks 16 and 17 are both Mountains because the last level
            // repeats, and the next block drawn is a Tunnel.
            for (int i = 0; i < 3 + 6 + 8 + 1; i++)
            {
                played.Add(levels.currentLevel.name);
                levels.NextBlockPreset();
            }

            Assert.Equal(new[] { "Intro", "Countryside", "Mountains" }, new[] { played[0], played[3], played[9] });
            Assert.Equal(("Mountains", "Mountains"), (played[16], played[17]));
            Assert.Equal("Tunnel", levels.NextBlockPreset().EnvironmentBlock.name);
        }

        [Fact]
        public void FirstGameIsSummerAndTheNextStartKeepsTheSavedWeather()
        {
            Fixture.Boot(GameGroupGameType.Train);

            Assert.Equal(GroundTemperature.Summer, Object.FindObjectOfType<LevelController>().temperature);
            // The first game uses Summer and saves it under "weather".
            Assert.Equal((int)GroundTemperature.Summer, HPlayerPrefs.GetInt("weather", 0));

            HApi.Gameplay.LoseGame();
            HPlayerPrefs.SetInt("weather", (int)GroundTemperature.Winter);
            // A Winter value saved before the reboot is read back as the level's temperature.
            Fixture.Boot(GameGroupGameType.Train, true);

            Assert.Equal(GroundTemperature.Winter, Object.FindObjectOfType<LevelController>().temperature);
        }
    }
}
