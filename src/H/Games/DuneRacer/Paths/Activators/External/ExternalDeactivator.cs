/*
 * Trigger that deactivates whatever it touches instead of a fixed target. On entering a collider
 * it looks for an IDeactivable on that object and calls Deactivate. Width and Height give the
 * world-space extent of the collider's bounds.
 */
using H.Games.DuneRacer.Paths.Activables;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators.External
{
    [RequireComponent(typeof(Collider2D))]
    public class ExternalDeactivator : MonoBehaviour
    {
        private Collider2D theCollider;

        public float Width => theCollider.bounds.max.x - theCollider.bounds.min.x;

        public float Height => theCollider.bounds.max.y - theCollider.bounds.min.y;

        private void Awake()
        {
            theCollider = GetComponent<CircleCollider2D>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            var deactivable = other.GetComponent<IDeactivable>();
            if (deactivable != null)
            {
                deactivable.Deactivate();
            }
        }
    }
}
