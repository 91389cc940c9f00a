/*
 * ScriptableObject holding environment prefabs (lamp, road segment, turn, trees) and a weighted
 * list of road spawnables.
 */
using Game.Code.Gameplay.Environment;
using Game.Code.Gameplay.Props;
using Game.Code.Gameplay.Road;
using Game.Code.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    [CreateAssetMenu(fileName = "EnvironmentAsset", menuName = "ProtectTheCar/EnvironmentAsset")]
    public class EnvironmentAsset : ScriptableObject
    {
        public Lamp LampPrefab = default;
        public RoadSegment RoadSegment = default;
        public Turn Turn = default;
        public Trees Trees = default;
        [SerializeField]
        private List<WeightedSpawnables> roadSpawnables;

        public List<WeightedData<Spawnable>> RoadSpawnables
        {
            get
            {
                // A new list is built on every read, so adding or removing items doesn't change
                // the serialized list; each entry is added as a WeightedData<Spawnable>.
                var list = new List<WeightedData<Spawnable>>();

                foreach (WeightedSpawnables data in roadSpawnables)
                {
                    list.Add(data);
                }
                return list;
            }
        }
    }
}
