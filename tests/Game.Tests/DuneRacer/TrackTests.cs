/*
 * Covers path generation in the dune race: segments built ahead of the player and disabled behind
 * it, and a stored loop whose triggers switch a rider's layer. Also covers group limits on part
 * spawning and the pure helpers for join points, the ground mesh and Bezier sampling.
 */
using H.Games.DuneRacer.Configs.Gameplay.Paths.Groups;
using H.Games.DuneRacer.Gameplay.Level;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Activators.External;
using H.Games.DuneRacer.Paths.Parts;
using H.Games.DuneRacer.Paths.Points;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class TrackTests
    {
        [Fact]
        public void TheTrackIsBuiltAheadOfThePlayerAndRemovedBehindIt()
        {
            Race.Boot();
            PathController path = Race.Find<PathController>();

            // Right after boot the ground at x 10 must be flat at height 0 on the Path layer, the
            // start activator at x 35, and some segment must already reach past x 70.
            Assert.Equal(0f, Race.Ground(10f));
            Assert.Equal(LayersManager.Path, Race.LayerAt(10f));
            Assert.Equal(35f, Race.Scene("Path/StartActivator").position.x);
            Assert.Contains(Object.FindObjectsOfType<Segment>(), segment => segment.End.x > 70f);

            Race.DriveTo(260f);

            // After driving to x 260 the finish must lie between 205 and 240 with flat ground 40
            // beyond it, the first part must start past x 100, and at least one segment must be
            // inactive.
            float finish = Race.Scene("Path/FinishActivator").position.x;
            Assert.InRange(finish, 205f, 240f);
            Assert.Equal(0f, Race.Ground(finish + 40f));
            Assert.True(path.FirstPart.Start.x > 100f);
            Assert.Contains(Race.Scene("Path/Segments").GetComponentsInChildren<Segment>(true), s => !s.gameObject.activeSelf);
        }

        [Fact]
        public void AStoredLoopIsReplayedAndItsTriggersSwitchTheRiderLayer()
        {
            Race.BootWithStoredLoop();
            ExternalActivator top = Race.Scene("Path/Activators").GetComponentInChildren<ExternalActivator>();
            ExternalDeactivator entry = Race.Scene("Path/Deactivators").GetComponentInChildren<ExternalDeactivator>();

            // The loop's entry trigger must sit at (40, 2) with x 44.5 on the PathBehind layer.
            Assert.Equal(new Vector3(40f, 2f), entry.transform.position);
            Assert.Equal(LayersManager.PathBehind, Race.LayerAt(44.5f));
            // A bot and the player must both switch to WithinLoop at the top trigger and back to
            // Default at the entry.
            foreach (Component rider in new Component[] { Race.Find<BotController>(), Race.Player })
            {
                Race.Enter(top, rider);
                Assert.Equal(LayersManager.WithinLoop, rider.gameObject.layer);
                Race.Enter(entry, rider);
                Assert.Equal(LayersManager.Default, rider.gameObject.layer);
            }

            // Once the player is past the loop, both triggers must be inactive.
            Race.DriveTo(120f);
            Assert.False(top.gameObject.activeSelf);
            Assert.False(entry.gameObject.activeSelf);
        }

        [Fact]
        public void GroupsLimitPartsInARowAndSpaceThemOut()
        {
            var spawns = ScriptableObject.CreateInstance<PartSpawnController>();
            spawns.InjectSpawnInfoLimit(10);
            var loops = Resources.Load<GroupConfig>("DuneRacer/Parts/LoopsGroup");
            var ramps = Resources.Load<GroupConfig>("DuneRacer/Parts/RampsGroup");

            // With room for ten records, no loop may follow a loop, even with a ramp between them;
            // after two ramps in a row a third ramp is refused and a loop is allowed again.
            spawns.AddSpawnInfo(new PartSpawnInfo { Group = loops.Group });
            Assert.False(spawns.CanSpawn(loops, 0));
            Assert.True(spawns.CanSpawn(ramps, 0));
            spawns.AddSpawnInfo(new PartSpawnInfo { Group = ramps.Group });
            Assert.False(spawns.CanSpawn(loops, 0));
            Assert.True(spawns.CanSpawn(ramps, 0));
            spawns.AddSpawnInfo(new PartSpawnInfo { Group = ramps.Group });
            Assert.False(spawns.CanSpawn(ramps, 0));
            Assert.True(spawns.CanSpawn(loops, 0));
        }

        [Fact]
        public void JoinPointsLeadTowardTheAdjacentMiddlePoint()
        {
            LinePointsProvider line = Resources.Load<LinePointsProviderWrapper>("DuneRacer/Paths/LinePointsProvider").Item;

            Vector3[] points = line.GetPoints(new[] { new Vector3(0f, 0f), new Vector3(4f, 0f), new Vector3(8f, 4f) });

            // The point (2, 0) must be added between (0, 0) and (4, 0), and the point (8, 2)
            // between (4, 0) and (8, 4).
            Assert.Equal(new[] { new Vector3(0f, 0f), new Vector3(2f, 0f), new Vector3(4f, 0f), new Vector3(8f, 2f), new Vector3(8f, 4f) }, points);
        }

        [Fact]
        public void TheGroundMeshTakesAnOddVertexCount()
        {
            GameObject ground = new GameObject("Mesh");
            // Awake of a component added to an inactive object waits until activation, so
            // MeshController starts only after numOfVertices has been set to 5.
            ground.SetActive(false);
            ground.AddComponent<MeshFilter>();
            MeshController mesh = ground.AddComponent<MeshController>();
            JsonUtility.FromJsonOverwrite("{\"numOfVertices\":5}", mesh);

            ground.SetActive(true);

            // Ten UVs must cycle up, zero, one, right, and there must be 24 triangle indices,
            // making eight triangles.
            Assert.Equal(new[] { Vector2.up, Vector2.zero, Vector2.one, Vector2.right, Vector2.up, Vector2.zero, Vector2.one, Vector2.right, Vector2.up, Vector2.zero },
                ground.GetComponent<MeshFilter>().mesh.uv);
            Assert.Equal(24, ground.GetComponent<MeshFilter>().mesh.triangles.Length);
        }

        [Fact]
        public void CurvesAreSampledByDensityBetweenTheirEnds()
        {
            Vector3[] controls = { new Vector3(0f, 0f), new Vector3(2f, 4f), new Vector3(6f, 4f), new Vector3(8f, 0f) };

            Vector3[] curve = BeziersCurves.GetCurve(controls, 1.5f);

            Assert.Equal(21, curve.Length);
            Assert.Equal(controls[0], curve[0]);
            // For cubic controls the midpoint is (P0 + 3P1 + 3P2 + P3) / 8 = ((0 + 6 + 18 + 8) /
            // 8, (0 + 12 + 12 + 0) / 8) = (4, 3), the eleventh of 21 samples.
            Assert.Equal(new Vector3(4f, 3f), curve[10]);
            Assert.Equal(controls[3], curve[20]);
            // Two coincident points still give both ends.
            Assert.Equal(2, BeziersCurves.GetCurve(new[] { Vector3.zero, Vector3.zero }, 1f).Length);
        }
    }
}
