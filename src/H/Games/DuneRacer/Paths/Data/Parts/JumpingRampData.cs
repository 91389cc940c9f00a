/*
 * Serialized part holding a distance and the corner settings for its left and right ramps, plus
 * inherited currency data.
 */
using H.Games.DuneRacer.Paths.Data.Segments;
using System;

namespace H.Games.DuneRacer.Paths.Data.Parts
{
    [Serializable]
    public class JumpingRampData : PartData
    {
        public float Distance;
        public CornerData LeftRamp;
        public CornerData RightRamp;
    }
}
