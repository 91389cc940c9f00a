/*
 * ScriptableObject asset that builds a LineInitializer from the inspector-assigned segment
 * initializer and line converter wrappers.
 */
using H.Games.DuneRacer.Common.Wrappers;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    [CreateAssetMenu(menuName = "Dorrania/Wrappers/Paths/Parts/Initializers/Line Iinitializer", fileName = "Line Initializer")]
    public class LineInitializerWrapper : ScriptableObjectWrapper<LineInitializer>
    {
        [SerializeField] private SegmentInitializerWrapper segmentInitializerWrapper;
        [SerializeField] private Segments.Converters.LineDataConverterWrapper lineDataConverterWrapper;

        protected override void Init()
        {
            // Both wrappers must be assigned in the asset, because their Item values are read
            // here.
            item = new LineInitializer(segmentInitializerWrapper.Item, lineDataConverterWrapper.Item);
        }
    }
}
