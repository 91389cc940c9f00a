/*
 * Serialized length, height and stiffness. Unlike the part classes, it carries no currency data.
 */
using System;

namespace H.Games.DuneRacer.Paths.Data.Segments
{
    [Serializable]
    public class SSlopeData
    {
        public float Length;
        public float Height;
        public float Stiffness;
    }
}
