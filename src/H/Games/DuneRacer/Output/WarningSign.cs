/*
 * Warns when the path ahead of the player is missing or reaches down to lavaHeight, after a hold
 * time. While running, Update asks IsInDanger for the segment at the player's x plus offsetX. A
 * result that differs from the shown state must last minDuration seconds before the InDanger
 * property changes the animator. Player death clears the warning and stops the checks.
 * ResetForContinue, from IContinueAware, starts them again.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class WarningSign : MonoBehaviour, IContinueAware
    {
        #region Inspector Fields
        [Header("Settings")]
        [SerializeField] private float lavaHeight;
        [SerializeField] private float minDuration;
        [Header("Dependencies")]
        [SerializeField] private Transform          player;
        [SerializeField] private PathController     pathController;
        [SerializeField] private PlayerHealthController playerHealthController;
        #endregion

        #region Fields
        /// <summary>
        /// How far ahead in x, in world units, the path is checked, so the warning reflects
        /// upcoming terrain instead of the ground under the player.
        /// </summary>
        [SerializeField] private float offsetX = 75;
        private Animator animator;
        private bool inDanger;
        private bool running;
        /// <summary>
        /// Seconds that have built up while the check disagrees with the shown state.
        /// </summary>
        private float time;

        /// <summary>
        /// The setter writes to the animator only on a real change, so assigning the same value
        /// again leaves the animator alone.
        /// </summary>
        private bool InDanger
        {
            get => inDanger;
            set
            {
                if (inDanger != value)
                {
                    inDanger = value;
                    animator.SetBool("inDanger", value);
                }
            }
        }

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            animator = GetComponent<Animator>();
            // Checking starts at once. Only a player death turns it off.
            running = true;
        }

        public void ResetForContinue()
        {
            running = true;
            InDanger = false;
        }

        private void OnEnable()
        {
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
        }

        private void OnDisable()
        {
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            }
        }

        private void ProcessPlayerDied()
        {
            // Cleared through the property, so the animator drops the warning at once, with no
            // hold time.
            InDanger = false;
            running = false;
        }

        private void Update()
        {
            if (running)
            {
                var currentState = IsInDanger();
                if (InDanger != currentState)
                {
                    // Time builds up only over consecutive disagreeing frames. One agreeing frame
                    // resets it through the else branch. Example: minDuration 0.5 at 60 frames per
                    // second needs about 30 disagreeing frames in a row before the sign changes.
                    time += Time.deltaTime;
                    if (time >= minDuration)
                    {
                        InDanger = currentState;
                    }
                }
                else
                {
                    time = 0;
                }
            }
        }

        #endregion

        #region Non-public Methods

        private bool IsInDanger()
        {
            var playerX = player.transform.position.x;
            var segment = pathController.GetSegmentFor(playerX + offsetX);
            // A missing segment counts as danger, the same as a low segment.
            return segment == null || IsUnderLava(segment);
        }

        private bool IsUnderLava(Segment segment)
        {
            // Only the segment's Start and End heights are compared. An endpoint exactly at
            // lavaHeight already counts as under.
            return segment.Start.y <= lavaHeight || segment.End.y <= lavaHeight;
        }

        #endregion
    }
}
