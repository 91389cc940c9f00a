/*
 * Serializable pairing of an enemy type with its candidate car prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    [System.Serializable]
    public class CarsPrefabsData
    {
        public EnemyType Type;
        public List<GameObject> CarsPrefabs;
    }
}
