/*
 * Shared helpers for the dune race tests: booting, finding scene objects by type or by path, and
 * sending trigger and collision messages for jumps, landings and driving. Every lookup calls
 * FindObjectOfType again, so the helpers always see the scene of the latest boot.
 */
using GameGroups;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Saves;
using CalsaLio.API;
using UnityEngine;

namespace Game.Tests.DuneRacer
{
    internal static class Race
    {
        public static void Boot(bool keepPrefs = false)
        {
            Fixture.Boot(GameGroupGameType.HillRacer, keepPrefs);
            PlayerLoop.Run(1f);
        }

        public static void BootWithStoredLoop()
        {
            Boot();
            // Boot(true) skips PlayerPrefs.DeleteAll, so what the first boot stored is not cleared
            // before the second boot, which starts with one Loop part in StoredPath.
            HApi.Gameplay.SetCustomSave(new GameSave { StoredPath = { new StoredPartData { PartType = StoredPartData.PartTypeEnum.Loop } } });
            Boot(true);
        }

        public static int LayerAt(float x) => Find<PathController>().GetSegmentFor(x).gameObject.layer;

        public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        /// <summary>
        /// Paths such as UI/... and Path/... are looked up from the PathController's parent.
        /// </summary>
        public static Transform Scene(string path) => Find<PathController>().transform.parent.Find(path);

        public static Rigidbody2D Player => Find<PlayerHealthController>().GetComponent<Rigidbody2D>();

        public static GameSave Save => HApi.Gameplay.GetCustomSave<GameSave>();

        public static float Ground(float x) => Find<PathController>().GetSegmentFor(x).CalculateY(x);

        public static void Enter(Component target, Component other)
        {
            target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        }

        public static void Cross(string activator)
        {
            Enter(Scene("Path/" + activator), Player);
            PlayerLoop.Step();
        }

        public static AudioSource[] Sounds => Find<AudioSource>().GetComponents<AudioSource>();

        public static Collider2D GroundCollider => Find<PathController>().GetSegmentFor(Player.position.x).GetComponent<Collider2D>();

        public static void Jump()
        {
            Collider2D ground = GroundCollider;
            Player.SendMessage("OnTriggerEnter2D", ground);
            Player.SendMessage("OnTriggerExit2D", ground);
        }

        public static void Land(Vector2 velocity)
        {
            Player.velocity = velocity;
            PlayerLoop.Step();
            // The velocity is set and stepped before the collision, so the landing sees that
            // speed; the contact normal points straight up.
            Player.SendMessage("OnCollisionEnter2D", new Collision2D { collider = GroundCollider, contacts = new[] { new ContactPoint2D { normal = Vector2.up } } });
        }

        public static void DriveTo(float x)
        {
            // Walks in 5-unit steps from the current x and stops before reaching x: from 0,
            // DriveTo(20) visits 0, 5, 10 and 15. Each stop sits 0.5 above the ground, or keeps
            // its y where there is no segment, and runs 0.5 s.
            for (float p = Player.position.x; p < x; p += 5f)
            {
                Segment ground = Find<PathController>().GetSegmentFor(p);
                Player.position = new Vector2(p, ground == null ? Player.position.y : ground.CalculateY(p) + 0.5f);
                PlayerLoop.Run(0.5f);
            }
        }
    }
}
