/*
 * Asset catalogue of enemy prefabs and spawn presets: single special cars, per-size car lists,
 * obstacles, and preset layouts for ahead and behind. The AssetList fields are filled in the
 * inspector from the project folders they name. GetCarPrefab selects the candidate list for an
 * EnemyType.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Game.Code.Gameplay.Cars
{
    [CreateAssetMenu(fileName = "CarsAsset", menuName = "ProtectTheCar/CarsAsset")]
    public class PresetAsset : ScriptableObject
    {
        public Enemy TutorialCar;
        public Enemy VivoTutorialCar;
        public Enemy GemCar;
        [AssetList(Path = "Game/Prefabs/Cars/Small")]
        public List<Enemy> SmallCars = new List<Enemy>();
        
        [AssetList(Path = "Game/Prefabs/Cars/Medium")]
        public List<Enemy> MediumCars = new List<Enemy>();
        
        [AssetList(Path = "Game/Prefabs/Cars/Large")]
        public List<Enemy> LargeCars = new List<Enemy>();
        
        [AssetList(Path = "Game/Prefabs/Obstacles")]
        public List<Enemy> Obstacles = new List<Enemy>();
        
        [AssetList(Path = "Game/Prefabs/Presets/Ahead")]
        public List<PresetData> AheadPreset = new List<PresetData>();
        
        [AssetList(Path = "Game/Prefabs/Presets/Behind")]
        public List<PresetData> BehindPreset = new List<PresetData>();

        /// <summary>
        /// Returns the asset's own list rather than a copy, so a caller that edits it changes the
        /// asset. Any type other than the four handled falls back to SmallCars.
        /// </summary>
        public List<Enemy> GetCarPrefab(EnemyType type)
        {
            switch (type)
            {
                case EnemyType.Small:
                    return SmallCars;
                case EnemyType.Medium:
                    return MediumCars;
                case EnemyType.Large:
                    return LargeCars;
                case EnemyType.Obstacle:
                    return Obstacles;
                default:
                    return SmallCars;
            }
        }
    }
}
