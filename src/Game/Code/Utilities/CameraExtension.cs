/*
 * Gives the world z of an orthographic camera's top and bottom view edges. For example, a camera
 * at z 20 with size 8 spans z 12 to 28.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
    public static class CameraExtension
    {
        public static float TopWorldPosition(this Camera camera)
        {
            return camera.transform.position.z + camera.orthographicSize;
        }

        public static float BottomWorldPosition(this Camera camera)
        {
            return camera.transform.position.z - camera.orthographicSize;
        }
    }
}
