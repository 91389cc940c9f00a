/*
 * Confirmation window for clearing data. When it is shown without internet access, it replaces
 * both texts with inspector-set replacements, hides the confirm button and labels the close button
 * "Close". With a connection, the authored content stays.
 */
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace CalsaLio.Settings.ClearData
{
    public class ClearDataWindow : Window
    {
        private const string CLOSE = "Close";
        
        [SerializeField]
        private string topTextReplacement;
        
        [SerializeField]
        private string bottomTextReplacement;

        [Header("Fields")]
        [SerializeField]
        private Text topText;
        
        [SerializeField] 
        private Text bottomText;
        
        [SerializeField]
        private GameObject confirmButton;

        [SerializeField] 
        private Text closeButtonText;
        
        
        #region Callbacks

        protected override void OnShow()
        {
            // Connectivity is checked only when the window is shown, so a change while it is open
            // does not update it.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                topText.text = topTextReplacement;
                bottomText.text = bottomTextReplacement;
                confirmButton.SetActive(false);
                closeButtonText.text = CLOSE;
            }
        }
        #endregion
    }
}
