/*
 * Counterpart of the activable collider. Init enables the attached 2D collider and Deactivate
 * turns it off. Deactivate does nothing when the collider is already off and never moves the
 * object.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activables
{
    [RequireComponent(typeof(Collider2D))]
    public class DeactivableCollider : MonoBehaviour, IDeactivable
    {
        private Collider2D target;

        private void Awake()
        {
            target = GetComponent<Collider2D>();
        }

        public void Init()
        {
            target.enabled = true;
        }

        public void Deactivate()
        {
            if (target.enabled)
            {
                target.enabled = false;
            }
        }
    }
}
