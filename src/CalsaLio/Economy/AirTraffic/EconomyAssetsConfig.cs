/*
 * Config asset holding soft currency icons and a list that pairs each customization ID with its
 * icon. The create-asset menu entry lets one be created from the editor.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Economy.AirTraffic
{
    [CreateAssetMenu(fileName = "EconomyAssetsConfig", menuName = "CalsaLio/Economy/EconomyAssetsConfig/AirTraffic")]
    public class EconomyAssetsConfig : AbstractConfig
    {
        public Sprite softCurrencyIcon;
        public Sprite softCurrencyHighResIcon;
        public List<CustomizationItemAssetsData> itemsIcons;
    }

    [System.Serializable]
    public class CustomizationItemAssetsData
    {
        public CustomizationID id;
        public Sprite icon;
    }
}
