/*
 * ScriptableObject asset that builds a JumpingRampInitializer from the inspector-assigned segment
 * and corner converter wrappers and a soft currency provider.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Parts/Initializers/Jumping Ramp Iinitializer", fileName = "Jumping Ramp Initializer")]
    public class JumpingRampInitializerWrapper : ScriptableObjectWrapper<JumpingRampInitializer>
    {
        [SerializeField] private SegmentInitializerWrapper segmentInitializerWrapper;
        [SerializeField] private Segments.Converters.CornerDataConverterWrapper cornerDataConverterWrapper;

        [SerializeField] private SoftCurrencyProvider softCurrencyProvider;

        protected override void Init()
        {
            // Reads Item from both wrappers, so they must be assigned in the asset. The built
            // initializer is kept in the inherited item field.
            item = new JumpingRampInitializer(softCurrencyProvider, segmentInitializerWrapper.Item, cornerDataConverterWrapper.Item);
        }
    }
}
