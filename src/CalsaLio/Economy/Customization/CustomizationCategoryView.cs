/*
 * Category view holding the item button prefab that is instantiated once per item.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationCategoryView : View
    {
        public CustomizationItemButton itemButtonPrefab;
    }
}
