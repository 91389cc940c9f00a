/*
 * Watches the camera's pixel width and raises OnRatioChanged at Start and whenever the width
 * changes. It does so only for an orthographic camera and logs a warning otherwise. Listeners can
 * call CalculateOrtographicSize to turn a ratio into a size for the current screen shape.
 */
using H.Games.DuneRacer.Gameplay.Common;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Camera))]
    public class ScreenRatioController : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            mainCamera = GetComponent<Camera>();
        }

        private void Start()
        {
            screenWidth = mainCamera.pixelWidth;

            ChangeRatio();
        }

        private void Update()
        {
            // Only width is compared, so a change in height alone does not raise the event.
            if (screenWidth != mainCamera.pixelWidth)
            {
                screenWidth = mainCamera.pixelWidth;
                ChangeRatio();
            }
        }

        private void ChangeRatio()
        {
            if (mainCamera.orthographic)
            {
                OnRatioChanged?.Invoke();
            }
            else
            {
                Debug.LogWarning("Trying to set orthographic size for non orthographic camera.");
            }
        }

        public float CalculateOrtographicSize(float ratio)
        {
            // Scales by height over width. Example: ratio 5 at 1080×1920 pixels gives 5 * 1920 /
            // 1080 ≈ 8.89.
            return ratio * mainCamera.pixelHeight / mainCamera.pixelWidth;
        }
        #endregion

        #region Public variables

        /// <summary>
        /// A public delegate field that listeners assign or combine into. The null-conditional
        /// invoke makes having no listeners harmless.
        /// </summary>
        public UnityEngine.Events.UnityAction OnRatioChanged;
        #endregion

        #region Private variables

        private Camera mainCamera;

        private int screenWidth;
        #endregion
    }
}
