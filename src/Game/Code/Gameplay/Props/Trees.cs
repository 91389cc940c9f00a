/*
 * Pooled roadside tree that gets a random material and is placed on a random side of the road. It
 * goes back to the pool either when the road despawn event reports a position past it, or when it
 * collides with something on the Lamp layer. Refresh marks it active; only active trees respond to
 * the road event, and both ways of despawning clear the flag.
 */
using System.Collections.Generic;
using Game.Code.Configs;
using Game.Code.Core;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Props
{
    public class Trees : MonoBehaviour, IPoolObject
    {
        [SerializeField]
        private List<Material> treesMaterial;

        private MeshRenderer treeMesh;

        private bool isActive;

        private void Awake()
        {
            RoadGenerator.Instance.OnRoadDespawn +=Despawn;
            treeMesh = GetComponent<MeshRenderer>();
        }

        public void Spawn(Vector3 position)
        {
            // Assigning .material gives this renderer its own material instance rather than
            // changing the shared one.
            treeMesh.material = treesMaterial.PickRandom();
            transform.position = position;
            // Random.Range(-1, 1) on ints gives -1 or 0, and Mathf.Sign turns 0 into 1, so the
            // tree goes on either side. It sits at 75–90% of ROAD_WIDTH from the given position.
            var sideOffset = Mathf.Sign(Random.Range(-1, 1)) * CustomConfig.ROAD_WIDTH * Random.Range(0.75f, 0.9f);
            transform.position = position + Vector3.right * sideOffset;
        }

        private void OnCollisionEnter(Collision other)
        {
            // A tree that touches a lamp is removed, so the two never overlap.
            if (other.gameObject.layer == LayerConverter.GetLayerId(LayerType.Lamp))
            {
                isActive = false;
                ObjectPool.Instance.Despawn(gameObject);
            }
        }

        private void Despawn(Vector3 roadPosition)
        {
            // Same road-position test as Spawnable: the tree is removed once the reported road z
            // is ahead of it.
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
        
        public void Refresh()
        {
            isActive = true;
        }
    }
}
