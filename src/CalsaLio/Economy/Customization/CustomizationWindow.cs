/*
 * Window prefab references: the separator line, the category prefab and the list parent they go
 * under.
 */
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationWindow : Window
    {
        public GameObject breakingLinePrefab;
        public CustomizationCategoryView itemsCategoryPrefab;
        public Transform listTransform;
    }
}
