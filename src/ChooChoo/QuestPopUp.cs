/*
 * Shows or hides the quest pop-up's assigned background object.
 */
using UnityEngine;

namespace ChooChoo
{
    public class QuestPopUp : MonoBehaviour
    {
        [SerializeField]
        private GameObject background;

        public void ToggleBackground(bool isVisible)
        {
            background.SetActive(isVisible);
        }
    }
}
