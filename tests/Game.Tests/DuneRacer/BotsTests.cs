/*
 * Checks the dune race's bots: where they spawn, their speed caps, their skins and the rank
 * display. It also checks that bots left far behind drop out of ActiveBots and later respawn
 * behind the player.
 */
using System;
using System.Linq;
using H.Games.DuneRacer.Gameplay.Bots;
using UnityEngine;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class BotsTests
    {
        [Fact]
        public void BotsStartBehindAtSpreadSpeedsWithOtherSkinsAndTheRanksAreShown()
        {
            Race.Boot();
            BotsController bots = Race.Find<BotsController>();
            BotController[] active = bots.ActiveBots.ToArray();

            Assert.Equal(3, active.Length);
            Assert.All(active, bot => Assert.Equal(new Vector3(2f, 1f), bot.transform.position));
            Assert.Equal(3, active.Select(bot => bot.SkinConfig.Id).Distinct().Count());
            Assert.DoesNotContain(active, bot => bot.SkinConfig.Id == "0");
            foreach (BotController bot in active)
            {
                // Every bot gets a speed far above any cap, so after one step each bot's remaining
                // speed shows its limit: 6, 7 and 8 once sorted.
                bot.GetComponent<Rigidbody2D>().velocity = Vector2.right * 100f;
            }
            PlayerLoop.Step();
            Assert.Equal(new[] { 6.0, 7.0, 8.0 }, active.Select(bot => Math.Round(bot.GetComponent<Rigidbody2D>().velocity.x, 3)).OrderBy(v => v));

            // Moving one bot from x 2 to x 20 puts it ahead of the player; the rank expected
            // afterwards is 3, shown as 3/5.
            active[0].transform.position = new Vector3(20f, 1f);
            PlayerLoop.Run(1f);
            Assert.Equal(3, bots.GetCurrentPosition());
            Assert.Equal("3/5", Race.Scene("UI/Position").GetComponent<TextMesh>().text);
        }

        [Fact]
        public void BotsLeftFarBehindAreParkedAndRespawnBehindThePlayer()
        {
            Race.Boot();
            Race.Cross("StartActivator");
            BotsController bots = Race.Find<BotsController>();

            // At x 55 the player is far ahead of the bots' start at x 2, so one step must empty
            // ActiveBots. After 3 s one bot is back at x 40, 15 behind the player, with the player
            // ranked 2.
            Race.Player.position = new Vector2(55f, 0.5f);
            PlayerLoop.Step();
            Assert.Empty(bots.ActiveBots);

            PlayerLoop.Run(3f);
            BotController bot = Assert.Single(bots.ActiveBots);
            Assert.Equal(new Vector3(40f, 1f), bot.transform.position);
            Assert.True(Fixture.Active(bot, "Position"));
            Assert.Equal(2, bots.GetCurrentPosition());
        }
    }
}
