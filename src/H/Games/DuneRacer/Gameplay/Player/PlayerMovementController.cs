/*
 * Moves the player's Rigidbody2D and sets its physics layer. ApplyForce pushes along the ground
 * path direction only while near the ground, then caps the speed; the two properties let other
 * code retune both values at runtime. Activate puts the object on the WithinLoop layer, while Init
 * and Deactivate put it back on Default.
 */
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Paths.Activables;
using H.Games.DuneRacer.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Player
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class PlayerMovementController : MonoBehaviour, IActivable, IDeactivable
    {
        public UnityAction OnGroundForceApplied;

        [Header("Settings")]
        [SerializeField] private float maxMoveVelocity;
        [SerializeField] private float moveForce;

        [Header("Dependencies")]
        [SerializeField] private GroundController groundController;

        private Rigidbody2D rigidBody;

        public float MaxMoveVelocity
        {
            get => maxMoveVelocity;
            set => maxMoveVelocity = value;
        }

        public float MoveForce
        {
            get => moveForce;
            set => moveForce = value;
        }

        private void Awake()
        {
            rigidBody = GetComponent<Rigidbody2D>();
        }

        public void ApplyForce()
        {
            if (groundController.IsNearGround)
            {
                // Multiplied by Time.deltaTime: a moveForce of 500 at a 0.02 s step gives a force
                // of 10.
                rigidBody.AddForce(groundController.GetPathDirection() * moveForce * Time.deltaTime);
                OnGroundForceApplied?.Invoke();
            }

            // Runs even off the ground, so falls are capped too: velocity (6, 8) with a cap of 5
            // becomes (3, 4).
            if (rigidBody.velocity.magnitude > maxMoveVelocity)
            {
                rigidBody.velocity = rigidBody.velocity.normalized * maxMoveVelocity;
            }
        }

        public void Init()
        {
            gameObject.layer = LayersManager.Default;
        }

        public void Activate()
        {
            gameObject.layer = LayersManager.WithinLoop;
        }

        public void Deactivate()
        {
            Init();
        }
    }
}
