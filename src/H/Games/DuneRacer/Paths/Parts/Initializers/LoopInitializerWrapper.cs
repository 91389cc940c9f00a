/*
 * ScriptableObject asset that builds a LoopInitializer from inspector-assigned wrappers for the
 * segment initializer, the line and curve converters and the external activator and deactivator
 * pools, plus a soft currency provider.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Activators.External;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Parts/Initializers/Loop Iinitializer", fileName = "Loop Initializer")]
    public class LoopInitializerWrapper : ScriptableObjectWrapper<LoopInitializer>
    {
        [SerializeField] private SegmentInitializerWrapper segmentInitializerWrapper;
        [SerializeField] private Segments.Converters.LineDataConverterWrapper lineDataConverterWrapper;
        [SerializeField] private Segments.Converters.CurveDataConverterWrapper curveDataConverterWrapper;
        
        [SerializeField] private ExternalActivatorPoolWrapper activatorPoolWrapper;
        [SerializeField] private ExternalDeactivatorPoolWrapper deactivatorPoolWrapper;

        [SerializeField] private SoftCurrencyProvider softCurrencyProvider;
        
        protected override void Init()
        {
            // Each wrapper's Item is read here, so all five wrappers must be assigned in the
            // asset. The arguments follow the constructor's order: currency provider, segment
            // initializer, line converter, curve converter, activator pool, then deactivator pool.
            item = new LoopInitializer(softCurrencyProvider, segmentInitializerWrapper.Item,
                lineDataConverterWrapper.Item, curveDataConverterWrapper.Item,
                activatorPoolWrapper.Item, deactivatorPoolWrapper.Item);
        }
    }
}
