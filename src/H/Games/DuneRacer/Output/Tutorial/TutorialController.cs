/*
 * Shows the tutorial while the player body is slow and hides it once the body moves fast, with a
 * delay before each change. Update compares the velocity magnitude against the config thresholds
 * for the current state. When a threshold is crossed, Update starts a coroutine that waits, checks
 * the speed again, and only then flips the animator's shown bool and the shown flag.
 */
using System.Collections;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Tutorial
{
    public class TutorialController : MonoBehaviour
    {
        [SerializeField] private Rigidbody2D               playerBody;
        [SerializeField] private Animator                  animator;
        [SerializeField] private TutorialControllerConfig  config;

        private bool shown;

        private void Awake()
        {
            // The tutorial starts out shown, so the first checks in Update test the hide
            // threshold.
            shown = true;
        }

        private void Update()
        {
            if (shown)
            {
                if (playerBody.velocity.magnitude >= config.HideTutorialVelocity)
                {
                    StartCoroutine(Hide());
                }
            }
            else
            {
                if (playerBody.velocity.magnitude <= config.ShowTutorialVelocity)
                {
                    StartCoroutine(Show());
                }
            }
        }

        private IEnumerator Show()
        {
            // Waits in real time, so Time.timeScale doesn't stretch the delay. The recheck after
            // the wait cancels the change if the speed fell back. Example: with
            // ShowTutorialVelocity 0.5, a speed of 0.3 starts Show, but a speed of 0.8 after the
            // delay leaves the tutorial hidden.
            yield return new WaitForSecondsRealtime(config.ShowTutorialDelay);
            if (playerBody.velocity.magnitude <= config.ShowTutorialVelocity)
            {
                animator.SetBool("shown", true);
                shown = true;
            }
        }

        private IEnumerator Hide()
        {
            yield return new WaitForSecondsRealtime(config.HideTutorialDelay);
            if (playerBody.velocity.magnitude >= config.HideTutorialVelocity)
            {
                animator.SetBool("shown", false);
                shown = false;
            }
        }
    }
}
