/*
 * Exercises highway enemy cars through the booted game: preset cars appearing after the safe zone
 * at their laid-out spots, a turning car following its path, and despawning once behind the
 * screen. It also covers what each kind of collision does to a car, event cleanup when a car is
 * destroyed, and the tutorial car placed before the first tap. Each test boots through Play,
 * advances time frame by frame with PlayerLoop, and finds scene objects with FindObjectsOfType.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Economy;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Player;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests.Highway
{
    public class EnemyTests
    {
        /// <summary>
        /// Steps frames until the Spawner raises OnPresetSpawn and returns the player's z at that
        /// moment. A z of 0 is read as "not fired yet", so the loop ends on the first nonzero
        /// recording. The handler is removed before returning so a later call records afresh.
        /// </summary>
        private static float RunUntilPreset(PlayerController player)
        {
            float z = 0f;
            UnityEngine.Events.UnityAction record = () => z = player.transform.position.z;
            Spawner.Instance.OnPresetSpawn += record;
            while (z == 0f)
            {
                PlayerLoop.Step();
            }
            Spawner.Instance.OnPresetSpawn -= record;
            return z;
        }

        [Fact]
        public void Presets_ComeAfterTheSafeZoneAsLaidOut_FollowTheirPaths_AndGoOnceBehindTheScreen()
        {
            PlayerController player = Play.Boot();
            Play.Tap();
            float tapped = player.transform.position.z;

            float spawnedAt = RunUntilPreset(player);
            // The tutorial car is left out so only the preset's cars are counted and matched.
            Enemy[] cars = Object.FindObjectsOfType<Enemy>().Where(car => !(car is TutorialEnemy)).ToArray();
            // The spawn happens between SafeZoneLength and SafeZoneLength + 0.2 past the tap
            // point; for example, with a safe zone of 20 and a tap at z 5, the spawn z lies
            // between 25 and 25.2.
            Assert.InRange(spawnedAt - tapped, GameplayCore.Instance.GameConfig.SafeZoneLength, GameplayCore.Instance.GameConfig.SafeZoneLength + 0.2f);
            List<CarData> layout = GameplayCore.Presets.AheadPreset[0].EnemyCars;
            Assert.Equal(layout.Count, cars.Length);
            // Each layout entry is paired with the one car at its layout position shifted forward
            // by the spawn z. Single throws on zero or several matches, so placed[i] lines up with
            // layout[i].
            Enemy[] placed = layout.Select(data => cars.Single(car =>
                Vector3.Distance(car.transform.position, data.CarTransform.position + Vector3.forward * spawnedAt) < 0.1f)).ToArray();

            // The first ahead preset must hold exactly one turning car.
            CarData medium = layout.Single(x => x.IsTurning);
            Enemy turning = placed[layout.IndexOf(medium)];
            PlayerLoop.Run(medium.StartDelay + 1f);
            // One second past its start delay, the turning car has moved at least 0.1 to the right
            // of its start x and no farther than its last path point's x offset.
            Assert.InRange(turning.transform.position.x, medium.CarTransform.position.x + 0.1f, medium.CarTransform.position.x + medium.PathTransforms.Last().localPosition.x);

            // A car counts as behind once its z falls below the camera's bottom world edge.
            bool Behind(Enemy car) => car.transform.position.z < CameraExtension.BottomWorldPosition(Camera.main);
            while (cars.All(Behind) == false)
            {
                PlayerLoop.Step();
            }
            Assert.All(cars, car => Assert.True(car.gameObject.activeSelf));
            RunUntilPreset(player);
            Assert.DoesNotContain(Object.FindObjectsOfType<Enemy>(), Behind);
        }

        [Fact]
        public void Hits_KnockAwayAPassedCar_DestroyObstacles_PowerupsKillCars_AndAGemCarPaysOnce()
        {
            PlayerController player = Play.Boot();
            Play.Tap();
            PlayerLoop.Run(1f);
            PresetAsset presets = GameplayCore.Presets;
            Enemy Spawn(Enemy prefab, float z)
            {
                Enemy car = ObjectPool.Instance.Spawn<Enemy>(prefab.gameObject);
                car.transform.position = player.Car.transform.position + Vector3.forward * z;
                return car;
            }
            GameObject cursor = Object.FindObjectOfType<Player>().gameObject;

            Enemy passed = Spawn(presets.SmallCars[0], -2f);
            // The car at -2 is behind the truck. A cursor hit frees its rigidbody constraints,
            // leaves it active, and plays the Hit particle at the cursor.
            Play.Hit(passed, cursor);
            Assert.Equal(RigidbodyConstraints.None, passed.GetComponent<Rigidbody>().constraints);
            Assert.True(passed.gameObject.activeSelf);
            Assert.True(Play.Particle("Hit", cursor.transform.position));

            Enemy obstacle = Spawn(presets.Obstacles[0], 6f);
            Play.Hit(obstacle, cursor);
            Assert.False(obstacle.gameObject.activeSelf);
            Assert.True(Play.Particle("Explosion", obstacle.transform.position));

            Enemy shot = Spawn(presets.LargeCars[0], 8f);
            // The bare body on the Powerup layer stands in for a powerup projectile. A shot car is
            // marked killed at once and deactivates within 0.15 s.
            GameObject powerup = Play.Body(LayerConverter.GetLayerId(LayerType.Powerup));
            Play.Hit(shot, powerup);
            Assert.True(shot.IsKilled);
            PlayerLoop.Run(0.15f);
            Assert.False(shot.gameObject.activeSelf);
            Assert.True(Play.Particle("PowerupExplosion", shot.transform.position));

            Enemy gem = Spawn(presets.GemCar, 10f);
            Play.Hit(gem, powerup);
            Play.Hit(gem, powerup);
            // Two hits pay CashCarBonus only once, because the balance equals exactly one bonus.
            Assert.Equal(GameplayCore.Instance.GameConfig.CashCarBonus, Fixture.Get<IEconomyModel>().SoftCurrency);
            Assert.True(Play.Particle("Explosion", gem.transform.position));
        }

        [Fact]
        public void ADestroyedCar_NoLongerListensForTheGameplayStop()
        {
            Play.Boot();
            Enemy car = ObjectPool.Instance.Spawn<Enemy>(GameplayCore.Presets.SmallCars[0].gameObject);
            Object.Destroy(car.gameObject);
            // Object.Destroy takes effect only at the end of the frame, so one step is needed
            // before the invocation list can be checked.
            PlayerLoop.Step();

            Assert.DoesNotContain(GameplayCore.Instance.OnGameplayStop.GetInvocationList(), handler => handler.Target == (object)car);
        }

        [Fact]
        public void TutorialCar_IsPlacedAheadBeforeTheFirstTap_AndKilledByTheCursorOnly()
        {
            PlayerController player = Play.Boot();
            Enemy car = Object.FindObjectOfType<TutorialEnemy>();
            Assert.False(GameplayCore.Instance.IsInGameplay);
            // Before any tap, the tutorial car sits exactly on the turning car's position from the
            // first ahead preset, with no forward offset.
            Assert.Equal(GameplayCore.Presets.AheadPreset[0].EnemyCars.Find(x => x.IsTurning).CarTransform.position, car.transform.position);

            // A hit from the truck leaves the tutorial car alive, while a hit from the cursor
            // kills it.
            Play.Hit(car, player.Car.gameObject);
            Assert.False(car.IsKilled);
            Play.Hit(car, Object.FindObjectOfType<Player>().gameObject);
            Assert.True(car.IsKilled);
        }
    }
}
