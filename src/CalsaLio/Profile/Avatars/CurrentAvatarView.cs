/*
 * Image view for the current avatar. RequireComponent ensures an Image sits on the same object,
 * and the Image is fetched on first use and then cached.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Profile.Avatars
{
    [RequireComponent(typeof(Image))]
    public class CurrentAvatarView : View
    {
        #region Fields
        
        private Image image;

        #endregion


        #region Properties

        private Image Image
        {
            get
            {
                return (image != null) ? image : image = GetComponent<Image>();
            }
        }

        #endregion


        #region Methods

        public void SetSprite(Sprite sprite)
        {
            Image.sprite = sprite;
        }

        #endregion
    }
}
