/*
 * On Awake, enlarges the virtual camera's orthographic size on screens narrower than the reference
 * ratio, so the visible width never drops below the reference width. Wider screens keep the size
 * set in the scene.
 */
using UnityEngine;

namespace Game.Code.Core
{
    public class CameraManager : MonoBehaviour
    {
        public const float DEFAULT_SIZE = 6.4f;
        public const float DEFAULT_RATIO = 0.5625f;

        /// <summary>
        /// 6.4 × 0.5625 = 3.6, which is half the visible width at the reference aspect, since
        /// orthographic size is half the height.
        /// </summary>
        public const float DEFAULT_WIDTH = DEFAULT_SIZE * DEFAULT_RATIO;

        public const float DEFAULT_HEIGHT = 6.4f;

        private void Awake()
        {
            var camera = GetComponent<Cinemachine.CinemachineVirtualCamera>();

            // Size times aspect is half the visible width, so solving for the size keeps that
            // half-width at 3.6. For example, an aspect of 0.45 gives 3.6 / 0.45 = 8.
            if (Camera.main.aspect < DEFAULT_RATIO)
            {
                camera.m_Lens.OrthographicSize = DEFAULT_WIDTH / Camera.main.aspect;
            }
        }
    }
}
