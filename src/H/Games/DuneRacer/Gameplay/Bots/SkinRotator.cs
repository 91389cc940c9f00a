/*
 * Spins the skin every frame about the view axis by an angle proportional to the body's speed,
 * reversing the spin while the ground controller reports backwards travel.
 */
using H.Games.DuneRacer.Maths;

using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class SkinRotator : MonoBehaviour
    {
        [SerializeField]
        private SkinRotatorConfig config;

        [SerializeField]
        private Rigidbody2D rigidBody;

        [SerializeField]
        private GroundController groundController;

        private bool goingBack;

        private void LateUpdate()
        {
            if (Time.deltaTime > MathUtils.Epsilon)
            {
                // For example, a rate of 10, speed 5 and a 0.02 s frame give 1 degree.
                var rotation = config.RotationVelocity * rigidBody.velocity.magnitude * Time.deltaTime;
                if (groundController.IsGoingBackwards())
                {
                    rotation *= -1;
                }
                transform.Rotate(Vector3.back, rotation);
            }
        }

        /// <summary>
        /// Discards all accumulated spin.
        /// </summary>
        public void ResetRotation()
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
