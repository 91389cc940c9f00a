/*
 * Tests the player's truck and cursor. Powerups bought from buttons or activated directly are
 * covered: bullets firing and despawning, the cursor growing, the shot timer, the shield absorbing
 * hits, and a crash ending them all. Other tests cover the cursor following a drag within screen
 * limits and the truck changing lane or position at turns. Powerup prices, durations and bonuses
 * are read from the game config.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Economy;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Highway
{
    public class PlayerTests
    {
        /// <summary>
        /// Looks up a powerup's config entry by type in PowerupList.
        /// </summary>
        private static PowerupConfig Config(PowerupType type)
        {
            return GameplayCore.Instance.GameConfig.PowerupList.Find(x => x.Type == type);
        }

        private static Enemy SpawnCar()
        {
            return ObjectPool.Instance.Spawn<Enemy>(GameplayCore.Presets.SmallCars[0].gameObject);
        }

        /// <summary>
        /// Clicks the powerup button whose object name equals the enum name.
        /// </summary>
        private static void Buy(PowerupType type)
        {
            Fixture.Click(Object.FindObjectsOfType<PowerupButton>().Single(x => x.name == type.ToString()));
        }

        [Fact]
        public void Powerups_BoughtInPlay_ShootBulletsThatGoOnAHitOrOffScreen_AndEnlargeTheCursorForAWhile()
        {
            Play.Boot();
            GameplayCore core = GameplayCore.Instance;
            IEconomyModel economy = Fixture.Get<IEconomyModel>();
            Player cursor = Object.FindObjectOfType<Player>();
            Vector3 scale = cursor.transform.localScale;
            List<PowerupType> ended = new List<PowerupType>();
            core.OnPowerupDeactivated += ended.Add;
            int shots = 0;
            // Steps round(seconds × 60) frames, so 0.3 s gives 18 steps. Each frame it counts
            // bullets sitting exactly at the cursor's position as new shots.
            void Run(float seconds)
            {
                for (int i = 0; i < (int)(seconds * 60f + 0.5f); i++)
                {
                    PlayerLoop.Step();
                    shots += Object.FindObjectsOfType<Bullet>().Count(x => x.transform.position == cursor.transform.position);
                }
            }

            // The balance covers exactly one Bullet plus one Enlarge. The later checks show it is
            // spent to 0 and no Shield is granted.
            economy.SoftCurrency = Config(PowerupType.Bullet).Price + Config(PowerupType.Enlarge).Price;
            Buy(PowerupType.Bullet);
            Play.Tap();
            Buy(PowerupType.Bullet);
            Buy(PowerupType.Enlarge);
            Buy(PowerupType.Shield);
            Assert.Equal(0, economy.SoftCurrency);
            Assert.False(Object.FindObjectOfType<PlayerCar>().IsImmortal);

            // Bullets already present are counted as shots before stepping.
            shots = Object.FindObjectsOfType<Bullet>().Length;
            Run(0.3f);
            Assert.Equal(scale * Config(PowerupType.Enlarge).Bonus, cursor.transform.localScale);
            Bullet[] bullets = Object.FindObjectsOfType<Bullet>();
            // The second bullet has moved ahead of the cursor.
            Assert.True(bullets[1].transform.position.z > cursor.transform.position.z);
            // A bullet that hits a car deactivates and plays a Hit particle at its own position.
            Play.Hit(bullets[0], SpawnCar().gameObject);
            Assert.False(bullets[0].gameObject.activeSelf);
            Assert.True(Play.Particle("Hit", bullets[0].transform.position));
            // The second bullet is stepped one frame at a time, up to 60 frames, until it
            // deactivates. By then it must be past the top edge of the screen.
            for (int i = 0; i < 60 && bullets[1].gameObject.activeSelf; i++)
            {
                Run(1f / 60f);
            }
            Assert.False(bullets[1].gameObject.activeSelf);
            Assert.True(bullets[1].transform.position.z > CameraExtension.TopWorldPosition(Camera.main));

            Run(Config(PowerupType.Bullet).Duration - 0.5f);
            // The total shot count equals Duration × Bonus, truncated. For example, 5 s × 3 gives
            // 15.
            Assert.Equal((int)(Config(PowerupType.Bullet).Duration * Config(PowerupType.Bullet).Bonus), shots);
            // At this point only Bullet has ended and the shot timer shows empty. Enlarge ends
            // within the next 0.5 s, which restores the cursor's scale.
            Assert.Equal(new[] { PowerupType.Bullet }, ended);
            Assert.Equal(0f, cursor.transform.Find("ShotTimer").GetComponent<Image>().fillAmount);

            Run(0.5f);
            Assert.Equal(scale, cursor.transform.localScale);
            Assert.Equal(new[] { PowerupType.Bullet, PowerupType.Enlarge }, ended);
        }

        [Fact]
        public void EnlargeEnding_LeavesTheShotTimerRunning()
        {
            Play.Boot();
            Play.Tap();
            Transform cursor = Object.FindObjectOfType<Player>().transform;
            Vector3 scale = cursor.localScale;
            GameplayCore.Instance.OnPowerupActivated(PowerupType.Enlarge);
            PlayerLoop.Run(3f);
            GameplayCore.Instance.OnPowerupActivated(PowerupType.Bullet);
            PlayerLoop.Run(3f);

            // Enlarge, started 3 s earlier, has ended and reset the scale, while the shot timer
            // started later is still partly filled at 0.3–0.5.
            Assert.Equal(scale, cursor.localScale);
            Assert.InRange(cursor.Find("ShotTimer").GetComponent<Image>().fillAmount, 0.3f, 0.5f);
        }

        [Fact]
        public void Cursor_FollowsTheDrag_WithinTheScreenMargins()
        {
            Play.Boot();
            Transform cursor = Object.FindObjectOfType<Player>().transform;
            Camera camera = Camera.main;
            Vector3 start = cursor.localPosition;
            // The drag starts with the pointer at the screen centre.
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
            TouchController.Instance.OnPointerDown(new PointerEventData(null));

            Input.mousePosition += Vector3.right * 150f;
            PlayerLoop.Step();
            // A 150-pixel horizontal drag moves the cursor by 150 × 2 × orthographicSize /
            // Screen.height world units. For example, a size of 8 at a height of 1920 gives 1.25.
            Assert.Equal(start.x + 150f * 2f * camera.orthographicSize / Screen.height, cursor.localPosition.x, 3);
            Assert.Equal(start.z, cursor.localPosition.z, 3);

            // Dragging to the top-right corner clamps the cursor to the right edge at
            // orthographicSize × aspect and to the top world z.
            Input.mousePosition = new Vector3(Screen.width, Screen.height);
            PlayerLoop.Step();
            Assert.Equal(camera.orthographicSize * camera.aspect, cursor.position.x, 3);
            Assert.Equal(CameraExtension.TopWorldPosition(camera), cursor.position.z, 3);
        }

        /// <summary>
        /// Left and Right turns shift the truck ±1.3 in x. Forward raises it to z 7.5 in the top
        /// position.
        /// </summary>
        [Theory]
        [InlineData(MovementType.Left, -1.3f, 0f, LineType.Left, PositionType.Bottom)]
        [InlineData(MovementType.Right, 1.3f, 0f, LineType.Right, PositionType.Bottom)]
        [InlineData(MovementType.Forward, 0f, 7.5f, LineType.Middle, PositionType.Top)]
        public void Truck_ChangesLaneOrPositionAtATurn(MovementType direction, float x, float z, LineType line, PositionType position)
        {
            PlayerCar truck = Play.Boot().Car;
            Play.Tap();
            PlayerLoop.Run(1f);
            List<MovementType> changes = new List<MovementType>();
            truck.OnDirectionChanged += changes.Add;

            Turn turn = Play.EnterTurn(truck, direction);
            // Entering a turn disables its collider and raises one direction change.
            Assert.False(turn.GetComponent<Collider>().enabled);
            Assert.Equal(new[] { direction }, changes);
            PlayerLoop.Run(3.5f);

            Assert.Equal(x, truck.transform.localPosition.x, 3);
            Assert.Equal(z, truck.transform.localPosition.z, 3);
            Assert.Equal(line, truck.CurrentLine);
            Assert.Equal(position, truck.CurrentPosition);
        }

        [Fact]
        public void Shield_KillsCarsUntilItsHitsAreSpent_ThenTheTruckCrashes()
        {
            PlayerCar truck = Play.Boot().Car;
            Play.Tap();
            GameplayCore core = GameplayCore.Instance;
            core.OnPowerupActivated(PowerupType.Shield);
            Shield shield = truck.GetComponentInChildren<Shield>();
            Assert.True(truck.IsImmortal);

            // For each of the shield's Bonus hits, the shield stays shown and the hit car is
            // killed.
            for (int i = 0; i < Config(PowerupType.Shield).Bonus; i++)
            {
                Assert.False(shield.GetComponent<Animator>().GetBool("hide"));
                Enemy car = SpawnCar();
                Play.Hit(truck, car.gameObject);
                Assert.True(car.IsKilled);
            }
            // After the last hit the shield is told to hide, but gameplay continues.
            Assert.True(shield.GetComponent<Animator>().GetBool("hide"));
            Assert.True(core.IsInGameplay);

            // Despawning the shield ends immortality, so the next car crashes the truck and makes
            // its rigidbody non-kinematic.
            shield.SendMessage("Despawn");
            Assert.False(truck.IsImmortal);
            Play.Hit(truck, SpawnCar().gameObject);
            Assert.False(core.IsInGameplay);
            Assert.False(truck.GetComponent<Rigidbody>().isKinematic);
        }

        [Fact]
        public void Crash_SwitchesOffEveryConfiguredPowerup()
        {
            PlayerController player = Play.Boot();
            Play.Tap();
            GameplayCore core = GameplayCore.Instance;
            List<PowerupType> ended = new List<PowerupType>();
            core.OnPowerupDeactivated += ended.Add;
            foreach (PowerupConfig config in core.GameConfig.PowerupList)
            {
                core.OnPowerupActivated(config.Type);
            }
            PlayerLoop.Run(1f);

            core.StopGameplay();
            PlayerLoop.Run(1f);

            // Each configured powerup is reported as deactivated, in config order, and duplicates
            // are ignored. No bullets remain, the cursor's scale is back to one, and the truck is
            // mortal again.
            Assert.Equal(core.GameConfig.PowerupList.Select(x => x.Type), ended.Distinct());
            Assert.Empty(Object.FindObjectsOfType<Bullet>());
            Assert.Equal(Vector3.one, Object.FindObjectOfType<Player>().transform.localScale);
            Assert.False(player.Car.IsImmortal);
        }
    }
}
