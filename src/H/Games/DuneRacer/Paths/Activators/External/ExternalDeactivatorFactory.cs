/*
 * Points the base factory at the external deactivator pool held by the wrapper asset set in the
 * inspector; this class adds only that lookup.
 */
using H.Games.DuneRacer.Common.Factories;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Activators.External
{
    public class ExternalDeactivatorFactory : BaseItemFactory<ExternalDeactivator>
    {
        [SerializeField] private ExternalDeactivatorPoolWrapper externalDeactivatorPoolWrapper;

        protected override IItemPool<ExternalDeactivator> GetItemPool()
        {
            return externalDeactivatorPoolWrapper.Item;
        }
    }
}
