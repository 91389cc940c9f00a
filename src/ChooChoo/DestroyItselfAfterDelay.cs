/*
 * Destroys its GameObject DestroyDelay seconds after each enable.
 */
using UnityEngine;

namespace ChooChoo {
    public class DestroyItselfAfterDelay : MonoBehaviour {
        public float DestroyDelay = 2.0f;

        private void OnEnable()
        {
            // Invoke finds the method by this string, so renaming DestroyAfterDelay stops the
            // destroy.
            Invoke ("DestroyAfterDelay", DestroyDelay);
        }

        private void DestroyAfterDelay () {
            Destroy (gameObject);
        }
    }
}
