using UnityEngine;

namespace Game.Code.Core
{
    public class ParticleCameraFitter : MonoBehaviour
    {
        private void Awake()
        {
            var cam = GetComponent<Camera>();

            // Check for minimum aspect ratio
            if (Camera.main.aspect < CameraManager.DEFAULT_RATIO) // If our minimum ratio is lower than 9:16
            {
                cam.orthographicSize = 3.6f / Camera.main.aspect;
            }
        }
    }
}
