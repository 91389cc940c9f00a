/*
 * Holds a segment's control points as a plain array. Unlike the other data classes, it is not
 * marked Serializable.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Data.Segments
{
    public class SegmentData
    {
        public Vector3[] ControlPoints;
    }
}
