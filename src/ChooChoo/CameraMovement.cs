/*
 * A component whose Start and Update do nothing.
 */
using UnityEngine;

namespace ChooChoo {
    public class CameraMovement : MonoBehaviour {
        private void Start () {

        }

        private void Update () {

        }
    }
}
