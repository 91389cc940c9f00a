/*
 * Turns data into SegmentData placed from a start; contravariant in TData.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments.Converters
{
    public interface ISegmentDataConverter<in TData>
    {
        SegmentData Convert(Vector3 start, TData data);
    }
}
