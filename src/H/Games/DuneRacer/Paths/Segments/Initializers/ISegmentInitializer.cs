/*
 * Builds a Segment from its SegmentData.
 */
using H.Games.DuneRacer.Paths.Data.Segments;

namespace H.Games.DuneRacer.Paths.Segments.Initializers
{
    public interface ISegmentInitializer
    {
        Segment Init(SegmentData data);
    }
}
