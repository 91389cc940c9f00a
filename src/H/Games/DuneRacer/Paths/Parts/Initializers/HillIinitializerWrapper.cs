/*
 * Asset that builds its HillInitializer on first read of Item, from the soft currency provider and
 * the items of the segment initializer and curve converter wrappers.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Gameplay.Currencies;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Parts/Initializers/Hill Iinitializer", fileName = "Hill Initializer")]
    public class HillIinitializerWrapper : ScriptableObjectWrapper<HillInitializer>
    {
        [SerializeField] private Segments.Initializers.SegmentInitializerWrapper segmentInitializerWrapper;
        [SerializeField] private Segments.Converters.CurveDataConverterWrapper curveDataConverterWrapper;

        [SerializeField] private SoftCurrencyProvider softCurrencyProvider;

        protected override void Init()
        {
            // Reading the other wrappers' Item here builds them first if they are not built yet.
            item = new HillInitializer(softCurrencyProvider, segmentInitializerWrapper.Item, curveDataConverterWrapper.Item);
        }
    }
}
