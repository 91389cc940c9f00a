/*
 * On each perfect landing, moves this object to the target's position and shows it through its
 * Showable component. Showable is fetched in Awake, and the landing controller must be assigned
 * before OnEnable subscribes to it.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Showable))]
    public class PerfectCircle : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            showable = GetComponent<Showable>();
        }

        private void Start()
        {
         
        }

        private void OnEnable()
        {
            playerLandingController.OnPerfectLanded += ProcessPlayerPerfectLanded;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnPerfectLanded -= ProcessPlayerPerfectLanded;
            }
        }

        private void ProcessPlayerPerfectLanded()
        {
            // Only the position is copied, once per event, so the circle does not follow the
            // target afterwards.
            transform.position = target.transform.position;
            showable.Show();
        }

        #endregion

        #region Inspector variables

        [SerializeField] private PlayerLandingController playerLandingController;

        [SerializeField] private Transform target;

        #endregion

        #region Private variables

        private Showable showable;

        #endregion
    }
}
