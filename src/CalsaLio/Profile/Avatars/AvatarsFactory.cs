/*
 * Holds the avatar sprites set in the inspector and returns one by id, where the id is its array
 * index.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarsFactory : View
    {
        #region Fields

        [SerializeField] private Sprite[] avatars;

        #endregion


        #region Properties

        public int AvatarsCount => avatars.Length;

        #endregion


        #region Public methods

        /// <summary>
        /// An id at or beyond the array length yields null instead of a sprite.
        /// </summary>
        public Sprite GetAvatar(long avatarId)
        {
            if (avatarId < AvatarsCount)
            {
                return avatars[avatarId];
            }

            return null;
        }

        #endregion
    }
}
