/*
 * A weighted Spawnable entry, as a concrete serializable class.
 */
using System;
using Game.Code.Gameplay.Props;

namespace Game.Code.Utilities
{
    [Serializable]
    public class WeightedSpawnables : WeightedData<Spawnable>
    {
    }
}
