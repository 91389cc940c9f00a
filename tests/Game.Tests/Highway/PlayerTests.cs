using System.Collections.Generic;
using System.Linq;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Highway
{
    public class PlayerTests
    {
        private static PowerupConfig Config(PowerupType type)
        {
            return GameplayCore.Instance.GameConfig.PowerupList.Find(x => x.Type == type);
        }

        private static Enemy SpawnCar()
        {
            return ObjectPool.Instance.Spawn<Enemy>(GameplayCore.Presets.SmallCars[0].gameObject);
        }

        [Fact]
        public void Cursor_ShootsBulletsForTheDuration_AndEnlargesThenShrinksBack()
        {
            Play.Boot();
            Play.Tap();
            GameplayCore core = GameplayCore.Instance;
            Player cursor = Object.FindObjectOfType<Player>();
            Vector3 scale = cursor.transform.localScale;
            List<PowerupType> ended = new List<PowerupType>();
            core.OnPowerupDeactivated += ended.Add;

            core.OnPowerupActivated(PowerupType.Bullet);
            core.OnPowerupActivated(PowerupType.Enlarge);
            PlayerLoop.Run(0.3f);
            Assert.Equal(scale * Config(PowerupType.Enlarge).Bonus, cursor.transform.localScale);
            Bullet first = Object.FindObjectOfType<Bullet>();
            Assert.True(first.transform.position.z > cursor.transform.position.z);

            PlayerLoop.Run(Config(PowerupType.Bullet).Duration);
            Assert.Equal((int)(Config(PowerupType.Bullet).Duration * Config(PowerupType.Bullet).Bonus), Object.FindObjectsOfType<Bullet>().Length);
            Assert.Equal(new[] { PowerupType.Bullet }, ended);
            Assert.Equal(0f, cursor.transform.Find("ShotTimer").GetComponent<Image>().fillAmount);

            PlayerLoop.Run(0.5f);
            Assert.Equal(scale, cursor.transform.localScale);
            Assert.Equal(new[] { PowerupType.Bullet, PowerupType.Enlarge }, ended);

            Play.Hit(first, SpawnCar().gameObject);
            Assert.False(first.gameObject.activeSelf);
            Assert.True(Play.Particle("Hit", first.transform.position));
        }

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

            for (int i = 0; i < Config(PowerupType.Shield).Bonus; i++)
            {
                Assert.False(shield.GetComponent<Animator>().GetBool("hide"));
                Enemy car = SpawnCar();
                Play.Hit(truck, car.gameObject);
                Assert.True(car.IsKilled);
            }
            Assert.True(shield.GetComponent<Animator>().GetBool("hide"));
            Assert.True(core.IsInGameplay);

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
            int bullets = Object.FindObjectsOfType<Bullet>().Length;

            core.StopGameplay();
            PlayerLoop.Run(1f);

            Assert.Equal(core.GameConfig.PowerupList.Select(x => x.Type), ended.Distinct());
            Assert.Equal(bullets, Object.FindObjectsOfType<Bullet>().Length);
            Assert.Equal(Vector3.one, Object.FindObjectOfType<Player>().transform.localScale);
            Assert.False(player.Car.IsImmortal);
        }
    }
}
