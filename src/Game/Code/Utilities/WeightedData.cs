/*
 * Serializable pairing of a value with its relative weight, for weighted picks.
 */
using System;

namespace Game.Code.Utilities
{
    [Serializable]
    public class WeightedData<T>
    {
        public T Data;
        public float Weight;
    }
}
