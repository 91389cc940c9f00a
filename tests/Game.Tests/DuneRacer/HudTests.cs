/*
 * Boots the dune race and checks the HUD's animator flags and indicator position, and the camera
 * and background following the player. Also checks the development actions that force a continue
 * and hide the backdrop.
 */
using CalsaLio.API;
using CalsaLio.GameplayUI.Continue;
using H.Games.DuneRacer.Customizing;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class HudTests
    {
        private static bool Animated(string path, string flag) => Race.Scene(path).GetComponent<Animator>().GetBool(flag);

        [Fact]
        public void TheHudTracksTheMapProgressHidesTheHintAtSpeedAndWarnsOfMissingGround()
        {
            Race.Boot();
            Race.Cross("StartActivator");
            Assert.True(Animated("UI/MapProgress", "shown"));
            Assert.False(Animated("UI/Warning", "inDanger"));

            Race.Player.position = new Vector2(115f, 0.5f);
            Race.Player.velocity = new Vector2(3f, 0f);
            PlayerLoop.Run(1f);
            // At x 115 and moving, the map progress indicator must sit at local x 0 and the
            // tutorial hint must be hidden.
            Assert.Equal(0f, Race.Scene("UI/MapProgress/Indicator").localPosition.x, 3);
            Assert.False(Animated("UI/Tutorial", "shown"));

            // At x 1000 with no speed, 1.5 s must be enough to raise the danger warning and show
            // the hint again.
            Race.Player.position = new Vector2(1000f, 0.5f);
            Race.Player.velocity = Vector2.zero;
            PlayerLoop.Run(1.5f);
            Assert.True(Animated("UI/Warning", "inDanger"));
            Assert.True(Animated("UI/Tutorial", "shown"));
        }

        [Fact]
        public void TheCameraAndTheBackgroundFollowThePlayer()
        {
            Race.Boot();
            Transform camera = Race.Scene("Camera");
            Vector3 start = camera.position;

            Race.Player.position = new Vector2(100f, 0.5f);
            PlayerLoop.Step();
            // One step must move the camera 20% of the way toward x 105, five units ahead of the
            // player; from x 0 it would reach 21.
            Assert.Equal(start.x + (105f - start.x) * 0.2f, camera.position.x, 3);
            PlayerLoop.Run(0.5f);
            Assert.Equal(120f, Race.Scene("Background").position.x);
        }

        [Fact]
        public void DevActionsToggleAlwaysContinueAndHideTheBackdrops()
        {
            Race.Boot();
            HApi.Development.CustomDevActions["Always continue"]();
            HApi.Development.CustomDevActions["Green screen"]();

            Assert.True(Race.Find<GameCustomizing>().AlwaysContinue);
            Assert.False(Race.Scene("Background").gameObject.activeSelf);

            // With always-continue on, two lava deaths in a row must neither show the continue
            // button nor leave health below 100.
            for (int death = 0; death < 2; death++)
            {
                Race.Enter(Race.Player, Race.Scene("Lava"));
                PlayerLoop.Run(1f);
                Assert.Null(Race.Find<ContinueButton>());
                Assert.Equal(100f, Race.Find<PlayerHealthController>().Health);
            }
        }
    }
}
