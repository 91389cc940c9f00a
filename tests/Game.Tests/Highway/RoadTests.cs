/*
 * Tests road layout and the enemy spawner. Boot lays three segments with lamps, trees and props,
 * and reaching a later point shifts the segments forward and reuses props from despawned ones.
 * Gaps between preset spawns are expected to shrink along the configured curve. A Forward turn is
 * expected to hold back spawning and then bring cars in from behind. Turns should appear only
 * after enough presets and keep the truck within valid lanes and positions.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Environment;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Props;
using Game.Code.Gameplay.Road;
using UnityEngine;
using Xunit;

namespace Game.Tests.Highway
{
    public class RoadTests
    {
        [Fact]
        public void Road_IsLaidWithLampsAndTrees_AndPropsBehindADespawnedSegmentAreReused()
        {
            PlayerController player = Play.Boot();
            CustomConfig config = GameplayCore.Instance.GameConfig;
            int length = config.RoadSegmentLength;

            // Boot lays segments at -length, 0 and length.
            Assert.Equal(new float[] { -length, 0, length }, Object.FindObjectsOfType<RoadSegment>().Select(x => x.transform.position.z).OrderBy(z => z));
            Lamp[] lamps = Object.FindObjectsOfType<Lamp>().OrderBy(x => x.transform.position.z).ToArray();
            // Lamp count is 3 × length / GapBetweenLamps. For example, length 60 and gap 10 give
            // 18.
            Assert.Equal(3 * length / config.GapBetweenLamps, lamps.Length);
            for (int i = 0; i < lamps.Length; i++)
            {
                // Lamps alternate sides at x ±2.95 and are spaced by the gap, starting at -length.
                Assert.Equal(new Vector3(i % 2 == 0 ? -2.95f : 2.95f, 0f, i * config.GapBetweenLamps - length), lamps[i].transform.position);
            }
            // Trees stand at |x| between 75% and 90% of 3.9. Other spawnable props stay within |x|
            // ≤ 1.47.
            Assert.All(Object.FindObjectsOfType<Trees>(), tree => Assert.InRange(Mathf.Abs(tree.transform.position.x), 3.9f * 0.75f, 3.9f * 0.9f));
            Assert.All(Object.FindObjectsOfType<DynamicSpawnables>(), prop => Assert.InRange(Mathf.Abs(prop.transform.position.x), 0f, 1.47f));

            Play.Tap();
            while (player.transform.position.z < 2 * length)
            {
                PlayerLoop.Step();
            }
            // One extra step after reaching 2 × length lets the segment shift complete.
            PlayerLoop.Step();
            Assert.Equal(new float[] { length, 2 * length, 3 * length }, Object.FindObjectsOfType<RoadSegment>().Select(x => x.transform.position.z).OrderBy(z => z));
            // Only lamps at or past length remain active.
            Assert.All(lamps, lamp => Assert.Equal(lamp.transform.position.z >= length, lamp.gameObject.activeSelf));
            Assert.DoesNotContain(Object.FindObjectsOfType<Spawnable>().Concat<Component>(Object.FindObjectsOfType<Trees>()), x => x.transform.position.z < length);
            // The lamp that started lowest has been moved to 3 × length or beyond.
            Assert.True(lamps[0].transform.position.z >= 3 * length);
        }

        /// <summary>
        /// Expected gap after a given number of presets: the curve value at presets /
        /// MinGapAtPreset, clamped to 0..1, blends MaxPresetGap toward MinPresetsGap. A curve value
        /// of 0 gives the maximum gap, and 1 gives the minimum.
        /// </summary>
        private static float Gap(int presets)
        {
            CustomConfig config = GameplayCore.Instance.GameConfig;
            return Mathf.Lerp(config.MaxPresetGap, config.MinPresetsGap, config.PresetCurve.Evaluate(Mathf.Clamp01(presets / config.MinGapAtPreset)));
        }

        [Fact]
        public void Spawner_GapsShrinkAlongThePresetCurve()
        {
            PlayerController player = Play.Boot();
            List<float> spawns = new List<float>();
            Spawner.Instance.OnPresetSpawn += () => spawns.Add(player.transform.position.z);
            Play.Tap();

            PlayerLoop.Run(40f);
            Assert.True(spawns.Count > 10);
            for (int i = 1; i < spawns.Count; i++)
            {
                // Each spawn-to-spawn distance lies within [Gap(i), Gap(i) + 0.2].
                Assert.InRange(spawns[i] - spawns[i - 1], Gap(i), Gap(i) + 0.2f);
            }
        }

        [Fact]
        public void Spawner_WaitsDuringATurn_ThenBringsCarsFromBehindTheRaisedTruck()
        {
            PlayerController player = Play.Boot();
            List<float> spawns = new List<float>();
            Spawner.Instance.OnPresetSpawn += () => spawns.Add(player.transform.position.z);
            Play.Tap();
            // Steps until the truck is one unit short of where the second preset is due.
            while (spawns.Count == 0 || player.transform.position.z < spawns[0] + Gap(1) - 1f)
            {
                PlayerLoop.Step();
            }

            Play.EnterTurn(player.Car, MovementType.Forward);
            PlayerLoop.Run(2f);
            // During the Forward turn no further preset spawns.
            Assert.Single(spawns);
            while (player.Car.CurrentPosition != PositionType.Top)
            {
                PlayerLoop.Step();
            }
            // Two frames after the truck reaches the top position, the second preset appears with
            // its cars at BehindPreset positions offset by the spawn z, within 0.3.
            PlayerLoop.Step();
            PlayerLoop.Step();

            Assert.Equal(2, spawns.Count);
            Enemy[] cars = Object.FindObjectsOfType<Enemy>();
            Assert.All(GameplayCore.Presets.BehindPreset[0].EnemyCars, data => Assert.Contains(cars, car =>
                Vector3.Distance(car.transform.position, data.CarTransform.position + Vector3.forward * spawns[1]) < 0.3f));
        }

        [Fact]
        public void Turns_AreLaidAfterEnoughPresets_AndKeepTheTruckOnTheRoad()
        {
            PlayerController player = Play.Boot();
            PlayerCar truck = player.Car;
            int presets = 0;
            List<int> presetsBeforeTurns = new List<int>();
            HashSet<Turn> laid = new HashSet<Turn>();
            Spawner.Instance.OnPresetSpawn += () => presets++;
            Play.Tap();

            // Runs 5400 frames, which is 90 s at 60 steps per second. Each newly enabled turn
            // records the presets spawned since the previous turn and resets the count.
            for (int step = 0; step < 60 * 90; step++)
            {
                PlayerLoop.Step();
                foreach (Turn turn in Object.FindObjectsOfType<Turn>().Where(x => x.GetComponent<Collider>().enabled))
                {
                    if (laid.Add(turn))
                    {
                        presetsBeforeTurns.Add(presets);
                        presets = 0;
                    }
                    // Once the truck reaches a turn, the test feeds the trigger by hand. That
                    // disables the turn's collider, so it is not counted again.
                    if (turn.transform.position.z <= truck.transform.position.z)
                    {
                        truck.SendMessage("OnTriggerEnter", turn.GetComponent<Collider>());
                        laid.Remove(turn);
                    }
                }
                Assert.InRange(truck.CurrentLine, LineType.Left, LineType.Right);
                Assert.InRange(truck.CurrentPosition, PositionType.Bottom, PositionType.Top);
            }
            Assert.True(presetsBeforeTurns.Count >= 3);
            // At least three turns appear, each after at least EnemiesBeforeTurn presets.
            Assert.All(presetsBeforeTurns, count => Assert.InRange(count, GameplayCore.Instance.GameConfig.EnemiesBeforeTurn, int.MaxValue));
        }
    }
}
