/*
 * View that sets the sprite on the Image component it requires and can deactivate itself.
 * UseHighResolution exposes its inspector flag read-only.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace CalsaLio.Economy.Currency
{
    [RequireComponent(typeof(Image))]
    public class SoftCurrencyIcon : View
    {
        [SerializeField]
        private bool useHighResolution = false;

        public bool UseHighResolution => useHighResolution;

        public void SetIcon(Sprite sprite)
        {
            GetComponent<Image>().sprite = sprite;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
