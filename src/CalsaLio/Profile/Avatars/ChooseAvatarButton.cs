/*
 * Avatar picker button that shows one sprite and a frame marking the current choice.
 */
using CalsaLio.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Profile.Avatars
{
    public class ChooseAvatarButton : HButton
    {
        #region Fields
        
        [SerializeField] private GameObject frameObject;
        [SerializeField] private Image avatarImage;

        #endregion
        
        
        #region Properties
        
        /// <summary>
        /// The avatar id is the sibling index, so the first child of the container selects avatar
        /// 0.
        /// </summary>
        public int AvatarId => transform.GetSiblingIndex();

        public bool IsCurrent
        {
            set => frameObject.SetActive(value);
        }

        #endregion


        #region Public methods

        public void SetSprite(Sprite sprite)
        {
            avatarImage.sprite = sprite;
        }

        #endregion
    }
}
