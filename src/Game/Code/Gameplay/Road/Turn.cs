/*
 * Holds a road turn's direction and its collider. SetUp assigns the direction and turns the
 * collider on; DisableCollider turns it off.
 */
using UnityEngine;

namespace Game.Code.Gameplay.Road
{
    public class Turn : MonoBehaviour
    {
        private Collider turnCollider;

        public MovementType TurnDirection { get; private set; }

        private void Awake()
        {
            turnCollider = GetComponent<Collider>();
        }

        public void SetUp(MovementType direction)
        {
            TurnDirection = direction;
            // Re-enabled here because a reused pooled turn may come back with its collider still
            // disabled.
            turnCollider.enabled = true;
        }

        public void DisableCollider()
        {
            turnCollider.enabled = false;
        }
    }
}
