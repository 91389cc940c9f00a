/*
 * Builds the road as a queue of pooled segments laid end to end along z. Each segment gets lamps,
 * trees, one weighted random prop and, at times, a turn. Start lays the startup segments; each
 * OnRoadCreate adds one segment at the front and recycles the oldest one along with its turns.
 * Turns are placed after enough enemy presets have spawned, using only directions the current lane
 * and position allow, and the generator then updates both. When gameplay continues, lane and
 * position are reset and pending turns are removed.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Cars;
using Game.Code.Gameplay.Environment;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Props;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Gameplay.Road
{
    public class RoadGenerator : ProtectTheCarSingleton<RoadGenerator>
    {
        public UnityAction OnStartupRoadSpawned = delegate { };
        public UnityAction<Vector3> OnRoadDespawn = delegate { };

        /// <summary>
        /// The oldest segment sits at the head; CreateRoad keeps the count constant by adding one
        /// segment and removing one.
        /// </summary>
        private readonly Queue<RoadSegment> segments = new Queue<RoadSegment>();
        /// <summary>
        /// Start z of the next segment; it advances by one segment length per spawn.
        /// </summary>
        private float segmentPosition;
        /// <summary>
        /// Z of the next lamp; it carries across segments so lamp spacing stays even at segment
        /// boundaries.
        /// </summary>
        private float lampPosition;
        /// <summary>
        /// Toggled after each lamp so that lamps alternate sides.
        /// </summary>
        private bool isLampRight;
        /// <summary>
        /// Presets spawned since the last turn, counted from Spawner's OnPresetSpawn event.
        /// </summary>
        private int presetsBeforeTurn;
        /// <summary>
        /// Lane and position as set by the turns placed so far; they start at the middle lane and
        /// the bottom position.
        /// </summary>
        private LineType line = LineType.Middle;
        private PositionType position = PositionType.Bottom;

        private CustomConfig GameConfig => GameplayCore.Instance.GameConfig;

        private void Awake()
        {
            GameplayCore.Instance.OnRoadCreate += CreateRoad;
            GameplayCore.Instance.OnGameplayContinue += ResetTurns;
            Spawner.Instance.OnPresetSpawn += CountPreset;
        }

        private void Start()
        {
            // Starting at minus one length puts the first segment behind z 0; with a length of 10,
            // segments start at -10, 0, 10 and so on.
            segmentPosition = lampPosition = -GameConfig.RoadSegmentLength;
            for (int i = 0; i < CustomConfig.STARTUP_SEGMENTCOUNT; i++)
            {
                SpawnSegment();
            }
            OnStartupRoadSpawned();
        }

        private void CountPreset()
        {
            presetsBeforeTurn++;
        }

        private void CreateRoad()
        {
            SpawnSegment();

            // Turns are pooled separately and parented to the segment, so they go back to the pool
            // before the segment does.
            var segment = segments.Dequeue();
            DespawnTurns(segment);
            ObjectPool.Instance.Despawn(segment.gameObject);
            // Reports the far end of the despawned segment, which is its start plus one length.
            OnRoadDespawn(segment.transform.position + Vector3.forward * GameConfig.RoadSegmentLength);
        }

        private void SpawnSegment()
        {
            var environment = GameplayCore.Environment;
            float segmentEnd = segmentPosition + GameConfig.RoadSegmentLength;

            var segment = ObjectPool.Instance.Spawn<RoadSegment>(environment.RoadSegment.gameObject);
            segment.transform.position = Vector3.forward * segmentPosition;
            segments.Enqueue(segment);

            // Checked as each segment spawns, so the turn lands at the start of the newest
            // segment.
            if (presetsBeforeTurn >= GameConfig.EnemiesBeforeTurn)
            {
                presetsBeforeTurn = 0;
                SpawnTurn(segment);
            }

            // Spawns every lamp whose z falls before this segment's end. For example, with a gap
            // of 4 and a segment from -10 to 0, lamps go at -10, -6 and -2, and the next segment
            // continues at 2.
            for (; lampPosition < segmentEnd; lampPosition += GameConfig.GapBetweenLamps)
            {
                var lamp = ObjectPool.Instance.Spawn<Lamp>(environment.LampPrefab.gameObject);
                lamp.Spawn(Vector3.forward * lampPosition);
                lamp.Spawn(isLampRight);
                isLampRight = !isLampRight;
            }

            // Tries one tree per unit of z. TreesDensity is a 0 to 1 fraction scaled to the
            // percent check, so 0.3 gives about a 30% chance per step.
            for (float z = segmentPosition; z < segmentEnd; z++)
            {
                if (Mathematics.IsInPercentRange(GameConfig.TreesDensity * 100f))
                {
                    ObjectPool.Instance.Spawn<Trees>(environment.Trees.gameObject).Spawn(Vector3.forward * z);
                }
            }

            // One weighted random prop per segment, placed at a uniform random z within it.
            var spawnable = environment.RoadSpawnables.PickWeighted();
            ObjectPool.Instance.Spawn<Spawnable>(spawnable.gameObject)
                .Spawn(Vector3.forward * Random.Range(segmentPosition, segmentEnd));

            segmentPosition = segmentEnd;
        }

        private void SpawnTurn(RoadSegment segment)
        {
            // Only directions that IsPossible allows enter the weighted pick, which keeps the lane
            // within Left to Right and the position within Bottom to Top.
            var direction = GameConfig.MovementWeights.Where(x => IsPossible(x.Data)).PickWeighted();

            var turn = ObjectPool.Instance.Spawn<Turn>(GameplayCore.Environment.Turn.gameObject);
            turn.transform.SetParent(segment.transform);
            turn.transform.position = segment.transform.position;
            turn.SetUp(direction);

            switch (direction)
            {
                case MovementType.Left:
                    // Enum arithmetic shifts the lane or position by one step; the IsPossible
                    // filter above keeps the result in range.
                    line--;
                    break;
                case MovementType.Right:
                    line++;
                    break;
                case MovementType.Forward:
                    position++;
                    break;
                case MovementType.Backward:
                    position--;
                    break;
            }
        }

        private bool IsPossible(MovementType direction)
        {
            switch (direction)
            {
                case MovementType.Left:
                    return line > LineType.Left;
                case MovementType.Right:
                    return line < LineType.Right;
                case MovementType.Forward:
                    return position == PositionType.Bottom;
                default:
                    return position == PositionType.Top;
            }
        }

        /// <summary>
        /// Also clears the turns on all live segments, so that no turn placed for the old lane and
        /// position remains.
        /// </summary>
        private void ResetTurns()
        {
            line = LineType.Middle;
            position = PositionType.Bottom;

            foreach (var segment in segments)
            {
                DespawnTurns(segment);
            }
        }

        /// <summary>
        /// Looks for turns among the segment's children, which is where SpawnTurn parents them.
        /// </summary>
        private static void DespawnTurns(RoadSegment segment)
        {
            foreach (var turn in segment.GetComponentsInChildren<Turn>())
            {
                ObjectPool.Instance.Despawn(turn.gameObject);
            }
        }
    }
}
