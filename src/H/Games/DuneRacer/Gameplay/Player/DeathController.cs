/*
 * Kills the player through the health controller when a trigger contact with a Lava-tagged object
 * begins; Kill ignores repeat calls once health is gone.
 */
using H.Games.DuneRacer.Utilities;

using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Player
{
    public class DeathController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private PlayerHealthController healthController;

        private void Start()
        {

        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Lava))
            {
                Destroy();
            }
        }

        private void Destroy()
        {
            healthController.Kill();
        }
    }
}
