/*
 * Shows a progress value as the fill amount of the Image on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Image))]
    public class ProgressBar : MonoBehaviour
    {
        #region Private methods

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        private void Start()
        {

        }

        #endregion

        #region Public methods

        public void SetProgress(float progress)
        {
            // Out-of-range values are clamped, so 1.3 fills completely and -0.2 empties the bar.
            // Awake must have run first, or image is still null.
            image.fillAmount = Mathf.Clamp(progress, 0, 1);
        }

        #endregion

        #region Private variables

        private Image image;

        #endregion
    }
}
