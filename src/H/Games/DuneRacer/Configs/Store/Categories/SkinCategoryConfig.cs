/*
 * Store category asset: a name and an ordered list of skin items, read by index or by id.
 */
using System.Collections.Generic;
using H.Games.DuneRacer.Configs.Store.Items;
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Store.Categories
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Store/Skin Category", fileName = "Skin Category")]
    public class SkinCategoryConfig : ScriptableObject
    {
        public string Name;

        [SerializeField] private List<SkinItemConfig> items = new List<SkinItemConfig>();

        public int NumOfItems => items.Count;

        public SkinItemConfig GetItem(int index)
        {
            // An index outside 0 to NumOfItems - 1 throws ArgumentOutOfRangeException.
            return items[index];
        }

        public SkinItemConfig GetItem(string id)
        {
            // The first matching Id wins; null when none matches.
            return items.Find(item => item.Id == id);
        }
    }
}
