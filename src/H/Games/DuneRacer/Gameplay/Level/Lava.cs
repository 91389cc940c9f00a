/*
 * Raises OnTrolleyCrashed with the object's position when a player-tagged object physically
 * collides with this collider.
 */
using H.Games.DuneRacer.Utilities;


using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Level
{
    [RequireComponent(typeof(Collider2D))]
    public class Lava : MonoBehaviour
    {
        public UnityAction<Vector3> OnTrolleyCrashed;

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag(TagsManager.Player))
            {
                OnTrolleyCrashed?.Invoke(other.transform.position);
            }
        }
    }
}
