/*
 * A view that exposes its required Toggle component, fetched on each access.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Settings
{
    [RequireComponent(typeof(Toggle))]
    public class SfxToggle : View
    {
        public Toggle MyToggle => GetComponent<Toggle>();
    }
}
