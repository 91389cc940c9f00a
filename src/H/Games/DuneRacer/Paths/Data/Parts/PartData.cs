/*
 * Base for serialized path parts, holding the soft-currency settings each derived part inherits.
 */
using H.Games.DuneRacer.Gameplay.Currencies;
using System;

namespace H.Games.DuneRacer.Paths.Data.Parts
{
    [Serializable]
    public class PartData
    {
        public SoftCurrencyData CurrencyData;
    }
}
