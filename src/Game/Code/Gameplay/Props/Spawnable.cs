/*
 * Pooled roadside prop that shows a random sprite where it is spawned. It listens to the road's
 * despawn event and returns itself to the pool once the reported road position is ahead of it on
 * z. Only an instance marked active by Refresh can be despawned this way.
 */
using System.Collections.Generic;
using Game.Code.Core;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Props
{
    public class Spawnable : MonoBehaviour, IPoolObject
    {
        [SerializeField]
        private List<Sprite> spawnableSprites;

        [SerializeField]
        protected SpriteRenderer spritePlacement;

        /// <summary>
        /// Cleared on despawn, so one road event returns the object to the pool only once.
        /// </summary>
        private bool isActive;

        public SpriteRenderer SpritePlacement => spritePlacement;

        private void Awake()
        {
            RoadGenerator.Instance.OnRoadDespawn +=Despawn;
        }

        /// <summary>
        /// Despawns only objects behind the reported road z; for example, a prop at z 40 is removed
        /// when the road reports z 60.
        /// </summary>
        private void Despawn(Vector3 roadPosition)
        {
            if (isActive)
                if (transform.position.z < roadPosition.z)
                {
                    isActive = false;
                    ObjectPool.Instance.Despawn(gameObject);
                }
        }

        private void OnDestroy()
        {
            // Unsubscribes only while the core and road generator still exist and the game is not
            // quitting.
            if (GameplayCore.Instance != null && !GameplayCore.Instance.IsQuitting&& RoadGenerator.Instance!=null)
            {
                RoadGenerator.Instance.OnRoadDespawn-=Despawn;
            }
        }

      
        public virtual void Spawn(Vector3 position)
        {
            // Each spawn picks a new random sprite from the serialized list.
            spritePlacement.sprite = spawnableSprites.PickRandom();
            transform.position = position;
        }

        public void Refresh()
        {
            isActive = true;
        }
    }
}
