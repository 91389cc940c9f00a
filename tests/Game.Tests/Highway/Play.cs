using Game.Code.Core;
using Game.Code.Gameplay.Player;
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

        public static void Tap()
        {
            TouchController touch = Object.FindObjectOfType<TouchController>();
            touch.OnPointerDown(new PointerEventData(null));
            touch.OnPointerUp(new PointerEventData(null));
        }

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
    }
}
