/*
 * Turns the ground controller's jump and landing events into landing outcomes. Each jump records
 * the real time. A landing is perfect after a flight longer than minPerfectFlightDuration with an
 * impact angle below maxPerfectLandingAngle. Otherwise damage is the product of the config's angle
 * and speed mappings, and OnSimpleLanded fires.
 */
using H.Games.DuneRacer.Configs;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Gameplay.Common;

using CalsaLio.API;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Player
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class PlayerLandingController : MonoBehaviour, IContinueAware
    {
        public UnityAction OnSimpleLanded;
        public UnityAction OnPerfectLanded;
        public UnityAction<float> OnCrashed; // Damage value

        [Header("Perfect Landing Settings")]
        [SerializeField]
        private float maxPerfectLandingAngle;
        [SerializeField]
        private float minPerfectFlightDuration;

        [Header("Dependencies")]
        [SerializeField]
        private GroundController groundController;
        [SerializeField]
        private PlayerHealthController playerHealthController;

        private GameCustomConfig config;

        /// <summary>
        /// A value of -1 means no jump since start or the last continue, so the first landing can
        /// never be perfect.
        /// </summary>
        private float jumpTime = -1;

        private void Awake()
        {
            config = HApi.Utils.GetConfig<GameCustomConfig>();
        }

        private void OnEnable()
        {
            groundController.OnJumped += ProcessJumped;
            groundController.OnLanded += ProcessLanded;
        }

        private void OnDisable()
        {
            if (groundController != null)
            {
                groundController.OnJumped -= ProcessJumped;
                groundController.OnLanded -= ProcessLanded;
            }
        }

        private void ProcessJumped()
        {
            // Real time ignores the time scale, so paused or slowed time still counts toward
            // flight duration.
            jumpTime = Time.realtimeSinceStartup;
        }

        private void ProcessLanded(float angle, float velocity)
        {
            if (IsPerfectLanding(angle))
            {
                OnPerfectLanded?.Invoke();
            }
            else
            {
                var damage = GetDamage(angle, velocity);
                if (damage > Mathf.Epsilon)
                {
                    // Health is updated before OnCrashed, so crash listeners see the reduced
                    // value, and a death event can arrive first.
                    playerHealthController.Damage(damage);
                    OnCrashed?.Invoke(damage);
                }
                OnSimpleLanded?.Invoke();
            }
        }

        private bool IsPerfectLanding(float angle)
        {
            if (jumpTime < 0)
            {
                return false;
            }
            // With a minimum of 0.5 s and 20 degrees, a jump at 10.0 landing at 10.8 with angle 12
            // is perfect; perfect landings never deal damage.
            return Time.realtimeSinceStartup - jumpTime > minPerfectFlightDuration && angle < maxPerfectLandingAngle;
        }

        private float GetDamage(float angle, float velocity)
        {
            var angleDamage = config.CrashAngleToDamage.GetValue(angle);
            var velocityDamage = config.CrashVelocityToDamage.GetValue(velocity);
            return angleDamage * velocityDamage;
        }

        public void ResetForContinue()
        {
            jumpTime = -1;
        }
    }
}
