/*
 * Flips the assigned particles object between active and inactive on each call.
 */
using UnityEngine;

namespace ChooChoo
{
    public class TrainSkin : MonoBehaviour
    {
        [SerializeField]
        private GameObject particles;

        public void ToggleParticles()
        {
            particles.SetActive(!particles.activeSelf);
        }
    }
}
