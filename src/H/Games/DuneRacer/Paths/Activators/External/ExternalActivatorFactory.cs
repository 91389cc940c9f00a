/*
 * Points the base factory at the external activator pool held by the wrapper asset set in the
 * inspector; this class adds only that lookup.
 */
using H.Games.DuneRacer.Common.Factories;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators.External
{
    public class ExternalActivatorFactory : BaseItemFactory<ExternalActivator>
    {
        [SerializeField] private ExternalActivatorPoolWrapper externalActivatorPoolWrapper;

        protected override IItemPool<ExternalActivator> GetItemPool()
        {
            return externalActivatorPoolWrapper.Item;
        }
    }
}
