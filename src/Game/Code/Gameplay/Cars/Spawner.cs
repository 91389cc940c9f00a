/*
 * Spawns groups of enemy cars from presets as the player advances along z. When gameplay starts, a
 * safe zone is set ahead of the player. On each Update where the player has reached the next spawn
 * position, a random preset is picked according to the player's position and spawned. The gap to
 * the next spawn then shrinks as more presets are spawned. BlockSpawner and UnblockSpawner pause
 * and resume spawning.
 */
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Gameplay.Cars
{
    public class Spawner : ProtectTheCarSingleton<Spawner>
    {
        public UnityAction OnPresetSpawn = delegate { };

        private bool isBlocked;
        private int spawnedPresets;
        private float nextSpawnPosition;

        private CustomConfig GameConfig => GameplayCore.Instance.GameConfig;

        private void Awake()
        {
            GameplayCore.Instance.OnGameplayStart += SetSafeZone;
        }

        private void Start()
        {
            // Places the tutorial car using the turning car entry of the first ahead preset, at
            // the player's current z.
            var car = GameplayCore.Presets.AheadPreset[0].EnemyCars.Find(x => x.IsTurning);
            ObjectPool.Instance.Spawn<Enemy>(GameplayCore.Presets.TutorialCar.gameObject)
                .SetUp(car, PlayerController.Instance.transform.position.z);
        }

        private void Update()
        {
            float position = PlayerController.Instance.transform.position.z;

            if (isBlocked || GameplayCore.Instance.IsInGameplay == false || position < nextSpawnPosition)
            {
                return;
            }

            var presets = PlayerController.Instance.Car.CurrentPosition == PositionType.Bottom
                ? GameplayCore.Presets.AheadPreset
                : GameplayCore.Presets.BehindPreset;
            SpawnPreset(presets.PickRandom(), position);
        }

        public void BlockSpawner()
        {
            isBlocked = true;
        }

        public void UnblockSpawner()
        {
            isBlocked = false;
        }

        private void SetSafeZone()
        {
            // Gives the player SafeZoneLength of road after gameplay starts before the first
            // preset appears.
            nextSpawnPosition = PlayerController.Instance.transform.position.z + GameConfig.SafeZoneLength;
        }

        private void SpawnPreset(PresetData preset, float position)
        {
            // Raised before the cars spawn; RoadGenerator counts these events to decide when to
            // place a turn.
            OnPresetSpawn();

            foreach (var car in preset.EnemyCars)
            {
                // Each car independently has a GemChance percent chance of being swapped for the
                // gem car prefab.
                var prefab = Mathematics.IsInPercentRange(GameConfig.GemChance)
                    ? GameplayCore.Presets.GemCar
                    : GameplayCore.Presets.GetCarPrefab(car.Type).PickRandom();
                ObjectPool.Instance.Spawn<Enemy>(prefab.gameObject).SetUp(car, position);
            }

            spawnedPresets++;
            // presetFactor grows toward 1 with each spawned preset and is clamped at 1.
            // PresetCurve shapes it to blend from MaxPresetGap toward MinPresetsGap; for example,
            // a curve value of 0.5 with gaps of 40 and 20 gives 30.
            float presetFactor = Mathf.Clamp01(spawnedPresets / GameConfig.MinGapAtPreset);
            nextSpawnPosition = position + Mathf.Lerp(GameConfig.MaxPresetGap, GameConfig.MinPresetsGap,
                GameConfig.PresetCurve.Evaluate(presetFactor));
        }
    }
}
