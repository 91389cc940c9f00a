/*
 * Fires the Animator "Show" trigger after an optional delay whenever the player lands perfectly. A
 * single WaitForSeconds is built from delay in Awake and reused by every coroutine, so changing
 * delay at runtime has no effect.
 */
using H.Games.DuneRacer.Gameplay.Player;
using System.Collections;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class PerfectDisplay : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            animator = GetComponent<Animator>();
            showDelayEnumerator = new WaitForSeconds(delay);
        }

        private void Start()
        {

        }

        private void OnEnable()
        {
            playerLandingController.OnPerfectLanded += ProcessPerfectLanded;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnPerfectLanded -= ProcessPerfectLanded;
            }
        }

        private void ProcessPerfectLanded()
        {
            // Each landing starts its own coroutine. Two landings within the delay both fire the
            // trigger, one after the other.
            StartCoroutine(ShowDelayed());
        }

        private IEnumerator ShowDelayed()
        {
            // A delay at or below Mathf.Epsilon, including zero or negative values, skips the
            // yield and sets the trigger in the same frame.
            if (delay > Mathf.Epsilon)
            {
                yield return showDelayEnumerator;
            }
            animator.SetTrigger(showProperty);
        }

        #endregion

        #region Inspector variables

        [Header("Settings")]
        [SerializeField] private float delay;

        [Header("Dependencies")]
        [SerializeField] private PlayerLandingController playerLandingController;

        #endregion

        #region Private variables

        private Animator animator;

        private WaitForSeconds showDelayEnumerator;

        /// <summary>
        /// Must match the trigger parameter name in the Animator controller.
        /// </summary>
        private const string showProperty = "Show";

        #endregion
    }
}
