/*
 * Editor-side builder that records the enemy layout placed as children of this object into
 * EnemyCars. Each car's type comes from its name, and a medium car also gets a path from its own
 * children. CreatePreset rebuilds the list from scratch, while UpdatePreset only appends children
 * not yet recorded. Both return whether anything was added, so the caller knows whether to save.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    public class PresetData : MonoBehaviour
    {
        [SerializeField] public List<CarData> EnemyCars;

        [Button("Create Preset")]
        public bool CreatePreset()
        {
            bool shouldSave = false;
            
            EnemyCars = new List<CarData>();
            foreach (Transform child in transform)
            {
                AddNew(child);

                shouldSave = true;
            }

            return shouldSave;
        }
        
        [Button("Update Preset")]
        public bool UpdatePreset()
        {
            // With an empty list nothing is appended, so CreatePreset has to build the first
            // entries.
            if (EnemyCars.Count == 0)
            {
                return false;
            }

            bool shouldSave = false;
            foreach (Transform child in transform)
            {
                // Entries are matched by transform reference, so renamed children are not added
                // again and removed children stay in the list.
                if (EnemyCars.Exists((x)=> x.CarTransform == child))
                {
                    continue;
                }
                
                AddNew(child);
                
                shouldSave = true;
            }

            return shouldSave;
        }

        private void AddNew(Transform child)
        {
            CarData carData = new CarData();
            
            carData.Type = GetCarType(child.name);
            carData.CarTransform = child;
            if (carData.Type == EnemyType.Medium)
            {
                carData.PathTransforms = GetPath(carData.CarTransform);
            }
            EnemyCars.Add(carData);
        }

        private List<Transform> GetPath(Transform carTransform)
        {
            // A medium car with no children logs an error and is given a null path.
            if (carTransform.childCount == 0)
            {
                Debug.LogError("Medium sized car should have defined path.", carTransform);
                return null;
            }
            
            List<Transform> path = new List<Transform>();
            foreach (Transform child in carTransform)
            {
                path.Add(child);
            }

            return path;
        }

        /// <summary>
        /// The checks run on the lowercased name in the order small, medium, large, obstacle. So
        /// "Small_Obstacle" yields Small, and a name containing none of them also yields Small.
        /// </summary>
        private static EnemyType GetCarType(string name)
        {
            name = name.ToLower();
            if (name.Contains("small"))
            {
                return EnemyType.Small;
            }
            if (name.Contains("medium"))
            {
                return EnemyType.Medium;
            }
            if (name.Contains("large"))
            {
                return EnemyType.Large;
            }
            if (name.Contains("obstacle"))
            {
                return EnemyType.Obstacle;
            }

            return EnemyType.Small;
        }
    }
}
