/*
 * Points the base factory at the activator pool held by the wrapper asset set in the inspector;
 * this class adds only that lookup.
 */
using H.Games.DuneRacer.Common.Factories;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators
{
    public class ActivatorFactory : BaseItemFactory<Activator>
    {
        [SerializeField] private ActivatorPoolWrapper activatorPoolWrapper;

        protected override IItemPool<Activator> GetItemPool()
        {
            return activatorPoolWrapper.Item;
        }
    }
}
