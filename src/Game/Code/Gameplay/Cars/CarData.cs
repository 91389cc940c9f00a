/*
 * Serializable spawn entry for one preset car: placement, type, speed, launch delay and path
 * points.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    [System.Serializable]
    public struct CarData
    {
        public Transform CarTransform;
        public EnemyType Type;
        public float Velocity;
        public float StartDelay;
        public List<Transform> PathTransforms;

        public bool IsTurning => Type == EnemyType.Medium;
    }
}
