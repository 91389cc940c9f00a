/*
 * Polls the bots controller for the player's race position. Whenever the position changes, it
 * raises OnPositionUpdated with the new position and the last possible position.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class CurrentPositionController : MonoBehaviour
    {
        public UnityAction<int, int> OnPositionUpdated = null;

        [SerializeField] float interval = 1f;
        [SerializeField] BotsController botsController = null;

        /// <summary>
        /// Starts at 0, which is below any real position, so the first poll always reports.
        /// </summary>
        int position = 0;

        void Start()
        {
            StartCoroutine(UpdateCurrentPosition());
        }

        IEnumerator UpdateCurrentPosition()
        {
            while (true)
            {
                if (position != botsController.GetCurrentPosition())
                {
                    position = botsController.GetCurrentPosition();
                    OnPositionUpdated?.Invoke(position, botsController.LastPosition);
                }

                // Waits in real time, so changes to Time.timeScale do not change how often it
                // polls.
                yield return new WaitForSecondsRealtime(interval);
            }
        }
    }
}
