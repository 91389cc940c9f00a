/*
 * Builds a jumping ramp part from two corner segments, the left and the right ramp, separated by a
 * horizontal gap.
 */
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Data.Parts;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Paths.Segments.Converters;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    public class JumpingRampInitializer : BasePartInitializer<JumpingRampData>
    {
        private readonly SegmentInitializer segmentInitializer;
        private readonly CornerDataConverter cornerDataConverter;

        public JumpingRampInitializer(SoftCurrencyProvider softCurrencyProvider, SegmentInitializer segmentInitializer, 
            CornerDataConverter cornerDataConverter) : base(softCurrencyProvider)
        {
            this.segmentInitializer = segmentInitializer;
            this.cornerDataConverter = cornerDataConverter;
        }

        protected override Part CreateInternal(Vector3 start, JumpingRampData data)
        {
            Segment[] segments = new Segment[2];

            Segment firstSegment = segmentInitializer.Init(cornerDataConverter.Convert(start, data.LeftRamp));
            segments[0] = firstSegment;
            // Decorators go on the sides facing the gap: the end of the first ramp and the start
            // of the second.
            firstSegment.InitEndDecorator();

            // The second ramp starts Distance to the right of the first ramp's end, at the same
            // height. For example, an end at (20,4,0) with Distance 8 gives a start of (28,4,0).
            start = firstSegment.End + Vector3.right * data.Distance;
            
            Segment secondSegment = segmentInitializer.Init(cornerDataConverter.Convert(start, data.RightRamp));
            segments[1] = secondSegment;
            secondSegment.InitStartDecorator();

            return new Part(segments);
        }
    }
}
