/*
 * Trigger that deactivates its assigned Target when the player enters it. Unlike the activator, it
 * checks only the player tag, not whether the other collider is a trigger. A null Target makes the
 * touch do nothing. Radius reads the circle collider cached in Awake.
 */
using H.Games.DuneRacer.Paths.Activables;
using H.Games.DuneRacer.Utilities;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators
{
    [RequireComponent(typeof(CircleCollider2D))]
    public class Deactivator : MonoBehaviour
    {
        public IDeactivable Target;

        private CircleCollider2D circleCollider;

        public float Radius => circleCollider.radius;

        private void Awake()
        {
            circleCollider = GetComponent<CircleCollider2D>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Player))
            {
                Deactivate();
            }
        }

        private void Deactivate()
        {
            if (Target != null)
            {
                Target.Deactivate();
            }
        }
    }
}
