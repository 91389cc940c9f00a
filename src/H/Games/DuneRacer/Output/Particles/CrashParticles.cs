/*
 * Spawns a crash effect at a target whenever the player's crash value exceeds a threshold, tinted
 * with a colour chosen through SetColor. The colour is held in the main module of the template's
 * ParticleSystem, fetched in Awake. Each spawned instance's main module receives it at spawn time.
 */
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Particles
{
    public class CrashParticles : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            // MainModule is a struct that proxies the ParticleSystem rather than a copy of its
            // settings. Writing to it later in SetColor therefore changes the template itself.
            mainModule = template.GetComponent<ParticleSystem>().main;
        }

        private void Start()
        {

        }

        private void OnEnable()
        {
            playerLandingController.OnCrashed += ProcessPlayerCrashed;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnCrashed -= ProcessPlayerCrashed;
            }
        }

        private void ProcessPlayerCrashed(float crashValue)
        {
            // The comparison is strict. With minShowValue 0.5, a crash of 0.5 shows nothing and
            // 0.6 spawns the effect.
            if (crashValue > minShowValue)
            {
                GameObject particle = CFX_SpawnSystem.GetNextObject(template, true);
                // The effect is placed in world space at the target's position plus offset, at the
                // moment of the crash only.
                particle.transform.position = target.position + offset;

                ParticleSystem particles = particle.GetComponent<ParticleSystem>();
                ParticleSystem.MainModule mainModule = particles.main;
                // The local module proxies the spawned instance, while this.mainModule proxies the
                // template. Assigning one to the other pushes the current colour onto this
                // instance.
                mainModule.startColor = this.mainModule.startColor;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Affects only effects spawned after the call, since the colour is copied at spawn time.
        /// Awake must have run first.
        /// </summary>
        public void SetColor(Color color)
        {
            mainModule.startColor = color;
        }

        #endregion

        #region Inspector variables

        [SerializeField] private float minShowValue;

        [SerializeField] private Vector3 offset;

        [SerializeField] private GameObject template;

        [SerializeField] private Transform target;

        [SerializeField] private PlayerLandingController playerLandingController;

        #endregion

        #region Private variables

        ParticleSystem.MainModule mainModule;

        #endregion
    }
}
