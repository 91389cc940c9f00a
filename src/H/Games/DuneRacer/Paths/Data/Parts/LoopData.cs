/*
 * Serialized loop settings: start, end and join lengths, radius and stiffness, plus inherited
 * currency data.
 */
using System;

namespace H.Games.DuneRacer.Paths.Data.Parts
{
    [Serializable]
    public class LoopData : PartData
    {
        public float StartLength;
        public float EndLength;
        public float JoinLength;
        public float Radius;
        public float Stiffness;
    }
}
