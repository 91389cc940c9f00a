/*
 * Returns UnityEngine.Random.value, a float from 0 to 1 inclusive.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Common.Randoms
{
    public class RandomProvider
    {
        public float Value => Random.value;
    }
}
