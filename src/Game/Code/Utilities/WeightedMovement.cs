/*
 * A weighted MovementType entry, as a concrete serializable class.
 */
using System;
using Game.Code.Gameplay.Road;

namespace Game.Code.Utilities
{
    [Serializable]
    public class WeightedMovement : WeightedData<MovementType>
    {
    }
}
