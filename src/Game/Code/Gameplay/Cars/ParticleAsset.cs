/*
 * Asset holding the particle effects that gameplay spawns for hits and explosions. The hit, car,
 * obstacle and truck effects come from lists through PickRandom on every read. The powerup and
 * cash effects are single prefabs returned as stored.
 */
using System.Collections.Generic;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    [CreateAssetMenu(fileName = "ParticleAsset", menuName = "ProtectTheCar/ParticleAsset")]
    public class ParticleAsset : ScriptableObject
    {
        [SerializeField] private List<ParticleSystem> basicHit;
        [SerializeField] private List<ParticleSystem> carExplosion;
        [SerializeField] private List<ParticleSystem> obstacleExplosion;
        [SerializeField] private List<ParticleSystem> truckExplosion;
        [SerializeField] private ParticleSystem powerupExplosion;
        [SerializeField] private ParticleSystem cashExplosion;

        /// <summary>
        /// StaticEnemy reads this once for each destroyed obstacle and spawns the result through
        /// the object pool.
        /// </summary>
        public ParticleSystem ObstacleExplosion =>
            obstacleExplosion.PickRandom();

        public ParticleSystem CarExplosion =>
            carExplosion.PickRandom();

        public ParticleSystem BasicHit =>
            basicHit.PickRandom();
        
        public ParticleSystem TruckExplosion =>
            truckExplosion.PickRandom();
        
        public ParticleSystem PowerupExplosion => 
            powerupExplosion;
        
        public ParticleSystem CashExplosion => 
            cashExplosion;
    }
}
