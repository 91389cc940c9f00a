/*
 * Points the base factory at the deactivator pool held by the wrapper asset set in the inspector;
 * this class adds only that lookup.
 */
using H.Games.DuneRacer.Common.Factories;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators
{
    public class DeactivatorFactory : BaseItemFactory<Deactivator>
    {
        [SerializeField] private DeactivatorPoolWrapper deactivatorPoolWrapper;

        protected override IItemPool<Deactivator> GetItemPool()
        {
            return deactivatorPoolWrapper.Item;
        }
    }
}
