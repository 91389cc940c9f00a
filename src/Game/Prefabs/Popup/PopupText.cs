/*
 * Shows a single popup text at an optional offset and hides it after showDuration seconds.
 */
using Game.Code.Utilities;
using TMPro;
using UnityEngine;

namespace Game.Prefabs.Popup
{
    public class PopupText : ProtectTheCarSingleton<PopupText>
    {
        [SerializeField]
        private TextMeshProUGUI popupText = default;
        [SerializeField]
        private float showDuration = 1.5f;

        public void ShowText(string text)
        {
            ShowText(text, Vector3.zero);
        }

        public void ShowText(string text, Vector3 offset)
        {
            popupText.text = text;
            popupText.rectTransform.anchoredPosition = offset;
            popupText.gameObject.SetActive(true);

            // Cancelling the pending Hide first restarts the timer, so a new text gets its full
            // duration instead of vanishing early from an earlier call.
            CancelInvoke(nameof(Hide));
            Invoke(nameof(Hide), showDuration);
        }

        private void Hide()
        {
            popupText.gameObject.SetActive(false);
        }
    }
}
