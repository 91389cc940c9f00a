/*
 * Sets the text of an assigned UI Text to show a reward's title.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ChooChoo
{
    public class RewardTitle : MonoBehaviour
    {
        [SerializeField]
        private Text title;

        public void SetTitle(string text)
        {
            title.text = text;
        }
    }
}
