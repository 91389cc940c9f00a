/*
 * Shared helpers for the highway tests. They boot the Highway game, tap, fake collisions and turn
 * triggers by sending Unity messages directly, create bare bodies on a chosen layer, and look for
 * particle systems by name prefix and position.
 */
using System.Linq;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using GameGroups;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tests.Highway
{
    internal static class Play
    {
        public static PlayerController Boot()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            return Object.FindObjectOfType<PlayerController>();
        }

        /// <summary>
        /// A tap is a pointer down then a pointer up, each with fresh event data and no click call.
        /// </summary>
        public static void Tap()
        {
            TouchController touch = Object.FindObjectOfType<TouchController>();
            touch.OnPointerDown(new PointerEventData(null));
            touch.OnPointerUp(new PointerEventData(null));
        }

        /// <summary>
        /// Delivers OnCollisionEnter to the target with a Collision whose collider is other's,
        /// adding one if other has none. The single contact point sits at other's position.
        /// </summary>
        public static void Hit(Component target, GameObject other)
        {
            target.SendMessage("OnCollisionEnter", new Collision
            {
                collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>(),
                contacts = new[] { new ContactPoint { point = other.transform.position } }
            });
        }

        public static GameObject Body(int layer)
        {
            return new GameObject("Body") { layer = layer };
        }

        public static bool Particle(string name, Vector3 position)
        {
            // Matching on a name prefix also covers systems whose names carry extra suffixes. The
            // distance must be under 0.01.
            return Object.FindObjectsOfType<ParticleSystem>().Any(p => p.name.StartsWith(name) && Vector3.Distance(p.transform.position, position) < 0.01f);
        }

        /// <summary>
        /// Spawns a turn from the pool, sets its direction, and delivers it to the truck as a
        /// trigger. The turn is returned so callers can inspect its collider.
        /// </summary>
        public static Turn EnterTurn(PlayerCar truck, MovementType direction)
        {
            Turn turn = ObjectPool.Instance.Spawn<Turn>(GameplayCore.Environment.Turn.gameObject);
            turn.SetUp(direction);
            truck.SendMessage("OnTriggerEnter", turn.GetComponent<Collider>());
            return turn;
        }
    }
}
