/*
 * Serialized length, height and stiffness, used here for the jumping ramp's left and right ramps.
 */
using System;

namespace H.Games.DuneRacer.Paths.Data.Segments
{
    [Serializable]
    public class CornerData
    {
        public float Length;
        public float Height;
        public float Stiffness;
    }
}
