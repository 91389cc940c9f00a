/*
 * On each perfect landing, applies the boost force and maximum velocity to the movement controller
 * for boostDuration seconds. The maximum then eases back to the base over boostFadeDuration, after
 * which the base force and maximum are restored. The base values are read once in Start.
 */
using H.Games.DuneRacer.Maths;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Player
{
    public class PlayerBooster : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private float boostDuration;
        [SerializeField]
        private float boostFadeDuration;
        [SerializeField]
        private float boostForce;
        [SerializeField]
        private float maxBoostVelocity;

        [Header("Dependencies")]
        [SerializeField]
        private PlayerLandingController playerLandingController;
        [SerializeField]
        private PlayerMovementController playerMovementController;

        private float maxMoveVelocity;
        private float moveForce;

        private void Start()
        {
            maxMoveVelocity = playerMovementController.MaxMoveVelocity;
            moveForce = playerMovementController.MoveForce;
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
            // Stopping the running boost makes a landing mid-boost restart the full duration. The
            // base values stay correct because Boost never writes them back into its own fields.
            StopAllCoroutines();
            StartCoroutine(Boost());
        }

        private IEnumerator Boost()
        {
            playerMovementController.MoveForce = boostForce;
            playerMovementController.MaxMoveVelocity = maxBoostVelocity;
            yield return new WaitForSeconds(boostDuration);

            var time = 0f;
            while (time < boostFadeDuration)
            {
                // With boost 20, base 10 and a 1 s fade, the maximum is 15 at 0.5 s; the force
                // stays at boostForce until the fade ends.
                playerMovementController.MaxMoveVelocity = Mathf.Lerp(maxBoostVelocity, maxMoveVelocity, time / boostFadeDuration);
                time += Time.deltaTime;
                yield return null;
            }

            playerMovementController.MaxMoveVelocity = maxMoveVelocity;
            playerMovementController.MoveForce = moveForce;
        }
    }
}
