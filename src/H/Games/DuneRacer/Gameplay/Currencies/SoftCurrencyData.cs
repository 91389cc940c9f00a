/*
 * Per-part currency settings: a spawn chance read at the part's start x, and offsets from the
 * part's midpoint.
 */
using H.Games.DuneRacer.Maths;

using System;

using UnityEngine;
namespace H.Games.DuneRacer.Gameplay.Currencies
{
    [Serializable]
    public class SoftCurrencyData
    {
        public ExtendedFloatRange Probability = new ExtendedFloatRange();
        public Vector3[] Positions = new Vector3[0];
    }
}
