/*
 * Random picking helpers: uniform over a list, or weighted by each item's Weight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Code.Utilities
{
    public static class ListExtensions
    {
        public static T PickRandom<T>(this List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        public static T PickWeighted<T>(this IEnumerable<WeightedData<T>> list)
        {
            // Rolls between 0 and the total weight, then walks the items subtracting each weight.
            // With weights 1 and 3 and a roll of 2.5, the first item is skipped (2.5 is at least
            // 1) and the second is picked (1.5 is below 3). A roll equal to the total falls
            // through to the last item.
            float roll = Random.Range(0f, list.Sum(x => x.Weight));
            WeightedData<T> picked = null;

            foreach (var item in list)
            {
                picked = item;
                if (roll < item.Weight)
                {
                    break;
                }
                roll -= item.Weight;
            }
            return picked.Data;
        }
    }
}
