/*
 * Caches the first Image found on this object or its children, deactivating the object when there
 * is none, and swaps that Image's sprite on request.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ChooChoo
{
    public class QuestRewardIcon : MonoBehaviour
    {
        Image image;

        void Awake()
        {
            image = gameObject.GetComponentInChildren<Image>();
            if(image == null)
            {
                Debug.Log("No award icon image found");
                gameObject.SetActive(false);
            }
        }

        public void ReplaceImage(Sprite newIcon)
        {
            image.sprite = newIcon;
        }

    }
}
