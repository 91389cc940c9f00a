/*
 * Simulates jumps and landings with Race.Jump and Race.Land. Checks the boost a perfect landing
 * gives and the damage hard landings deal.
 */
using CalsaLio.GameplayUI.Continue;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class LandingTests
    {
        [Fact]
        public void APerfectLandingBoostsTheTrolleyForAWhile()
        {
            Race.Boot();
            PlayerMovementController movement = Race.Find<PlayerMovementController>();

            Race.Jump();
            PlayerLoop.Run(1f);
            // A landing at (8, -1) must double MoveForce from 600 to 1200 and raise
            // MaxMoveVelocity from 10 to 15, both back to normal 2.5 s later.
            Race.Land(new Vector2(8f, -1f));

            Assert.Equal(1200f, movement.MoveForce);
            Assert.Equal(15f, movement.MaxMoveVelocity);
            Assert.True(Race.Scene("UI/Perfect").GetComponent<Animator>().GetBool("Show"));
            PlayerLoop.Run(2.5f);
            Assert.Equal(600f, movement.MoveForce);
            Assert.Equal(10f, movement.MaxMoveVelocity);
        }

        [Fact]
        public void HardLandingsDamageByAngleAndSpeedInHealthStepsUntilDeath()
        {
            Race.Boot();
            PlayerHealthController health = Race.Find<PlayerHealthController>();

            // A landing at -10 must deal no damage, -12.5 must deal 25 and -20 must deal 50. The
            // health bar fill is health / 100, so 75 gives 0.75, and the continue button appears
            // only once health reaches -25.
            Race.Jump();
            Race.Land(new Vector2(0f, -10f));
            Assert.Equal(100f, health.Health);
            Race.Jump();
            Race.Land(new Vector2(0f, -12.5f));
            Assert.Equal(75f, health.Health);
            Assert.Equal(0.75f, Race.Scene("UI/Health").GetComponent<Image>().fillAmount);
            Race.Jump();
            Race.Land(new Vector2(0f, -20f));
            Assert.Equal(25f, health.Health);
            Assert.Null(Race.Find<ContinueButton>());

            Race.Jump();
            Race.Land(new Vector2(0f, -20f));
            Assert.Equal(-25f, health.Health);
            Assert.NotNull(Race.Find<ContinueButton>());
        }
    }
}
