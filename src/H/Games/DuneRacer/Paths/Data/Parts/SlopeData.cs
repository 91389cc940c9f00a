/*
 * Serialized length, height and stiffness of one entry in a hill's slope array.
 */
using System;

namespace H.Games.DuneRacer.Paths.Data.Parts
{
    [Serializable]
    public class SlopeData
    {
        public float Length;
        public float Height;
        public float Stiffness;
    }
}
