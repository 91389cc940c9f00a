/*
 * Template for part initializers that add currencies. Create builds the part through the
 * subclass's CreateInternal, then asks the soft currency provider to spawn the data's CurrencyData
 * on that part. Spawning therefore always runs after the segments exist.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Data.Parts;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    public abstract class BasePartInitializer<TData> : IPartInitializer<TData>
        where TData : PartData
    {
        private readonly SoftCurrencyProvider softCurrencyProvider;

        protected BasePartInitializer(SoftCurrencyProvider softCurrencyProvider)
        {
            this.softCurrencyProvider = softCurrencyProvider;
        }
        
        public Part Create(Vector3 start, TData data)
        {
            Part part = CreateInternal(start, data);
            softCurrencyProvider.TrySpawnCurrencies(data.CurrencyData, part);
            return part;
        }
        
        protected abstract Part CreateInternal(Vector3 start, TData data);
    }
}
