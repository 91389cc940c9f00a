/*
 * Works in two coroutine steps. Prepare zeroes the player's velocity and waits prepareDuration
 * seconds. ResetForContinue rebuilds the path from the player's x, places the player at the first
 * part's start plus continueOffset with zero velocity, resets currencies to that spot and calls
 * ResetForContinue on each active IContinueAware.
 */
using System.Collections;
using System.Linq;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Currencies;
using UnityEngine;

namespace H.Games.DuneRacer.Core
{
    // The revive: the player stops, then goes back to the start of the part where it died, on a continue line.
    public class ContinueController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField] private float prepareDuration;
        [SerializeField] private Vector3 continueOffset;

        [Header("Dependencies")]
        [SerializeField] private Rigidbody2D player;
        [SerializeField] private PathController pathController;
        [SerializeField] private CurrencyPoolWrapper currencyPoolWrapper;

        public IEnumerator Prepare()
        {
            player.velocity = Vector2.zero;
            yield return new WaitForSeconds(prepareDuration);
        }

        public IEnumerator ResetForContinue()
        {
            // Rebuild first, since FirstPart is read right after.
            pathController.RebuildForContinue(player.position.x);

            Vector3 position = pathController.FirstPart.Start + continueOffset;
            player.transform.position = position;
            player.velocity = Vector2.zero;
            currencyPoolWrapper.Item.ResetToPosition(position);

            // FindObjectsOfType skips inactive objects, so an inactive IContinueAware is not
            // reset; it also scans the whole scene on each continue.
            foreach (IContinueAware continueAware in FindObjectsOfType<MonoBehaviour>().OfType<IContinueAware>())
            {
                continueAware.ResetForContinue();
            }
            yield return null;
        }
    }
}
