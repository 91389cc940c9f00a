/*
 * On each show, stops any refresh still running and starts instantiating one ChooseAvatarButton
 * per avatar into the container. Each button reads its avatar id from its sibling index, so the
 * order of the children maps buttons to sprites.
 */
using System.Collections;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Profile.Avatars
{
    public class AvatarsWindow : Window
    {
        [SerializeField]
        private ChooseAvatarButton buttonPrefab;

        [SerializeField]
        private Transform buttonsContainer;


        #region Properties

        public int AvatarsCount { get; set; }

        #endregion


        #region Callbacks
        protected override void OnShow()
        {
            StopAllCoroutines();
            StartCoroutine(ProcessRefreshing());
        }

        #endregion

        IEnumerator ProcessRefreshing()
        {
            for (int i = 0; i < AvatarsCount; i++)
            {
                Instantiate(buttonPrefab, buttonsContainer);
                // Yielding null spreads the instantiation over frames, one button per frame.
                yield return null;
            }
        }
    }
}
