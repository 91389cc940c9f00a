/*
 * Serialized hill part made of an array of slope settings, plus the currency data it inherits.
 */
using System;

namespace H.Games.DuneRacer.Paths.Data.Parts
{
    [Serializable]
    public class HillData : PartData
    {
        public SlopeData[] Slopes;
    }
}
