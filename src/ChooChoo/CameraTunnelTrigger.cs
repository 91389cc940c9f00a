/*
 * When a Player-tagged collider enters, fires Train.OnTunnelExit, toggles particles on a TrainSkin
 * found under the train's Animator, and plays AnimationToPlay.
 */
using DG.Tweening;
using UnityEngine;

namespace ChooChoo {
    public class CameraTunnelTrigger : MonoBehaviour {
        public string AnimationToPlay = "train_drive_wobble";

        private void OnTriggerEnter (Collider other) {
            if (!other.tag.Equals ("Player")) return;

            // Fires before the Animator check, so the event is raised even for a train without
            // one.
            Train.OnTunnelExit.Invoke ();

            Animator animator = other.gameObject.GetComponentInChildren<Animator> ();
            if (animator == null) {
                Debug.Log ("No animator found on train");
                return;
            }
            var trainSkin = animator.gameObject.GetComponentInChildren<TrainSkin>();
            if(trainSkin!=null)
                trainSkin.ToggleParticles();
            
            animator.Play (AnimationToPlay);
        }
    }
}
