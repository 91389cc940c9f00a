/*
 * Serializable config entry for one customization item: its id and price.
 */
using System;
using UnityEngine;

namespace CalsaLio.Economy.Customization
{
    [Serializable]
    public class CustomizationItemData
    {
        public string id;
        public int price;
    }
}
