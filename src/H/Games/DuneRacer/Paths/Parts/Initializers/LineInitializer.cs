/*
 * Builds a part holding one straight segment. This class does not derive from BasePartInitializer,
 * so no currencies are spawned on these parts.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Paths.Segments.Converters;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    public class LineInitializer : IPartInitializer<LineData>
    {
        /// <summary>
        /// Raised with the new segment before the Part is constructed, which means before Part
        /// activates the segment's game object.
        /// </summary>
        public UnityAction<Segment> OnInitialized;
        
        private readonly SegmentInitializer segmentInitializer;
        private readonly LineDataConverter lineDataConverter;

        public LineInitializer(SegmentInitializer segmentInitializer, LineDataConverter lineDataConverter)
        {
            this.segmentInitializer = segmentInitializer;
            this.lineDataConverter = lineDataConverter;
        }

        public Part Create(Vector3 start, LineData data)
        {
            Segment segment = segmentInitializer.Init(lineDataConverter.Convert(start, data));
            OnInitialized?.Invoke(segment);
            return new Part(new[] {segment});
        }
    }
}
