/*
 * Serialized line part given by a single length, plus currency settings inherited from PartData.
 */
using H.Games.DuneRacer.Paths.Data.Parts;
using System;

namespace H.Games.DuneRacer.Paths.Data.Segments
{
    [Serializable]
    public class LineData : PartData
    {
        public float Length;
    }
}
