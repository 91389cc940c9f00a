/*
 * Mirrors the player's health on a ProgressBar as a fraction of maximum health, updating on each
 * health-changed event.
 */
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class PlayerHealthDisplay : MonoBehaviour
    {
        #region Private methods

        private void OnEnable()
        {
            playerHealthController.OnPlayerHealthUpdated += ProcessPlayerHealthUpdated;
        }

        private void OnDisable()
        {
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerHealthUpdated -= ProcessPlayerHealthUpdated;
            }
        }

        private void ProcessPlayerHealthUpdated(float health)
        {
            // Updates are skipped while the bar is inactive. A bar that becomes active again keeps
            // its old fill until the next health change.
            if (progressBar.isActiveAndEnabled)
            {
                // Example: health 30 with MaxHealth 120 gives 0.25. SetProgress clamps the result
                // to the 0..1 range.
                progressBar.SetProgress(health / playerHealthController.MaxHealth);
            }
        }

        #endregion

        #region Inspector variables

        [Header("Dependencies")]
        [SerializeField] private ProgressBar progressBar;

        [SerializeField] private PlayerHealthController playerHealthController;

        #endregion
    }
}
